// Stand-in for Cynorix.Communication.TransactionRequest, an FDT 2 communication message (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public class TransactionRequest : CommunicationMessage
    {
        /// <summary>Gets or sets the transaction id that pairs a response with its request.</summary>
        [DataMember]
        public string Id { get; set; }
    }
}
