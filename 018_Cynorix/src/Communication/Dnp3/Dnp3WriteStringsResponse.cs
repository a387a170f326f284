using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3WriteStringsResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3WriteStringsResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3WriteStringsResponse : Dnp3TransactionResponse
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid republesenting an identifier for the asynchronous transaction.</param>
        public Dnp3WriteStringsResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        #endregion Constructors

    }
}
