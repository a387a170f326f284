// Stand-in for Cynorix.Communication.ConnectRequest, the FDT 2 message that opens a connection to a device (only what the parts call).
using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class ConnectRequest : CommunicationMessage
    {
        [DataMember]
        public Guid DtmSystemTag { get; set; }

        public abstract Guid ProtocolId { get; }
    }
}
