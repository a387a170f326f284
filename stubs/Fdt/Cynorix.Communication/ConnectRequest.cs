// Stand-in for Cynorix.Communication.ConnectRequest, the FDT 2 message that opens a connection to a device (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class ConnectRequest : FdtDatatype<ConnectRequest>
    {
        [DataMember]
        public Guid CommunicationReference { get; set; }

        [DataMember]
        public Guid DtmSystemTag { get; set; }

        public abstract Guid ProtocolId { get; }
    }
}
