// Stand-in for Cynorix.Dtm.Network.NetworkDataInfo, the FDT 2 network data of a device (per protocol) (only what the parts call).
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class NetworkDataInfo
    {
        [DataMember]
        public Guid ProtocolId { get; set; }
    }
}
