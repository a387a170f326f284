// Stand-in for Cynorix.Communication.ConnectResponse, an FDT 2 communication message (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public class ConnectResponse : CommunicationMessage
    {
    }
}
