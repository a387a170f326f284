using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a "multimessage" response.
    /// </summary>
    [DataContract]
    public class CbxMultiTransactionResponse : TransactionResponse
    {
        /// <summary>
        /// Constructs a new CBX multimessage response.
        /// </summary>
        public CbxMultiTransactionResponse()
        {
        }

        /// <summary>
        /// Constructs a new CBX "multimessage" response with the 
        /// specified communication reference.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        public CbxMultiTransactionResponse(Guid communicationReference)
        {
            // Data holds the replies in the order the telegrams were sent, so an index here refers
            // to the same index in the request.
            CommunicationReference = communicationReference;
        }

        /// <summary>
        /// Gets or sets the complete response data received by the communciation module in the original request order. 
        /// </summary>
        [DataMember]
        public String[] Data { get; set; }
    }
}
