// Stand-in for Cynorix.Dtm.Network.NetworkData, the FDT 2 standard's network data value of a DTM.
using System.Runtime.Serialization;
using System;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class NetworkData : NetworkDataItem
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public bool IsWritable { get; set; }
        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public ProtocolNetworkData ProtocolSpecificNetworkData { get; set; }
    }
}
