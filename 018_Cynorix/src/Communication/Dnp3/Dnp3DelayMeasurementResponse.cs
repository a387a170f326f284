using System;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3DelayMeasurementResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3DelayMeasurementResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3DelayMeasurementResponse : Dnp3TransactionResponse
    {
        #region Properties (1)

        /// <summary>
        /// Only the property sets this value, and it stays 0 until assigned.
        /// </summary>
        [DataMember]
        public UInt32 DelayTime { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid republesenting an identifier for the asynchronous transaction.</param>
        public Dnp3DelayMeasurementResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        #endregion Constructors
    }
}
