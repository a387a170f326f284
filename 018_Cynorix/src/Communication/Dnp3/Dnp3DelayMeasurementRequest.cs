using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3DelayMeasurementRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3DelayMeasurementRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3DelayMeasurementRequest : Dnp3TransactionRequest
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3DelayMeasurementRequest(String id) : base(id) { }

        #endregion Constructors

    }
}
