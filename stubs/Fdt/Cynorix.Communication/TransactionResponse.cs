// Stand-in for Cynorix.Communication.TransactionResponse, an FDT 2 communication message (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public class TransactionResponse : CommunicationMessage
    {
        /// <summary>Gets or sets the transaction id that pairs a response with its request.</summary>
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public CommunicationError ErrorInformation { get; set; }
    }
}
