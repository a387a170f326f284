using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3ReadTimeResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3ReadTimeResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3ReadTimeResponse : Dnp3TransactionResponse
    {
        #region Properties (1)

        /// <summary>
        /// The one-argument constructor leaves this at DateTime.MinValue until it is set.
        /// </summary>
        [DataMember]
        public DateTime DateTime { get; set; }

        #endregion Properties

        #region Constructors (2)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid republesenting an identifier for the asynchronous transaction.</param>
        public Dnp3ReadTimeResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid republesenting an identifier for the asynchronous transaction.</param>
        /// <param name="dateTime">DeviceTime with all fields set to values read from the device.</param>
        public Dnp3ReadTimeResponse(Guid communicationReference, DateTime dateTime)
            : base(communicationReference)
        {
            this.DateTime = dateTime;
        }

        #endregion Constructors

    }
}
