using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3WarmRestartResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3WarmRestartResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3WarmRestartResponse : Dnp3TransactionResponse
    {
        #region Properties (1)

        /// <summary>
        /// The value is in milliseconds. A UInt32 can hold at most 4294967295 ms, which is about
        /// 49.7 days.
        /// </summary>
        [DataMember]
        public UInt32 RestartTime { get; set; }

        #endregion Properties

        #region Constructors (2)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        public Dnp3WarmRestartResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        /// <param name="restartTime">The time taken to perform the restart, in milliseconds.</param>
        public Dnp3WarmRestartResponse(Guid communicationReference, UInt32 restartTime)
            : base(communicationReference)
        {
            this.RestartTime = restartTime;
        }

        #endregion Constructors
    }
}
