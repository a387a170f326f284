using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Messages of this type are used by communication modules that have responded to a transaction via IRequestTransactionHost.RequestTransaction.
    /// </summary>
    [DataContract]
    public class CbxTransactionResponse : TransactionResponse
    {
        /// <summary>
        /// Constructs a new CbxTransactionResponse.
        /// </summary>
        public CbxTransactionResponse()
        {
        }

        /// <summary>
        /// Constructs a new CbxTransactionResponse with the specified communication reference.
        /// </summary>
        /// <param name="communicationReference">The communication reference provided by the DTM.</param>
        public CbxTransactionResponse(Guid communicationReference)
        {
            // The reference ties this reply to its request. Data is a string passed through as it
            // is, and its format is set by the protocol.
            CommunicationReference = communicationReference;
        }

        /// <summary>
        /// Gets or sets the data. See the CBX documentation or FDT Specification for details. 
        /// </summary>
        [DataMember]
        public String Data { get; set; }

    }
}
