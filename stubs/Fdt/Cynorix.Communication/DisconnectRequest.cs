// Stand-in for Cynorix.Communication.DisconnectRequest, the FDT 2 message that closes a connection (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public class DisconnectRequest : CommunicationMessage
    {
        [DataMember]
        public bool AbortPendingTransactions { get; set; }
    }
}
