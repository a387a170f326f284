using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3FileSendResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// (This feature has not been clearly defined due to the lack of appropriate descriptions in the specification.
    /// This can lead to unpredictable or strange behavior.)
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3FileSendResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3FileSendResponse : Dnp3TransactionResponse
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        public Dnp3FileSendResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        #endregion Constructors
    }
}
