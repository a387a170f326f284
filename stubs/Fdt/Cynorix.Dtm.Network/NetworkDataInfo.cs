// Stand-in for Cynorix.Dtm.Network.NetworkDataInfo, the FDT 2 standard's network data of a DTM for one protocol.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class NetworkDataInfo
    {
        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public FdtList<NetworkDataItem> NetworkDataItems { get; set; }

        /// <summary>
        /// A copy with its own item list (the items themselves are shared).
        /// </summary>
        public NetworkDataInfo Clone()
        {
            var clone = (NetworkDataInfo)MemberwiseClone();
            clone.NetworkDataItems = NetworkDataItems == null ? null : NetworkDataItems.Clone();
            return clone;
        }
        public NetworkDataInfo(Guid protocolId, bool isWritable)
        {
            ProtocolId = protocolId;
            IsWritable = isWritable;
        }

        [DataMember]
        public bool IsWritable { get; set; }
    }
}
