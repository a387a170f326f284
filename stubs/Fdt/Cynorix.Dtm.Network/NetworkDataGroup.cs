// Stand-in for Cynorix.Dtm.Network.NetworkDataGroup, the FDT 2 standard's group of network data entries.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class NetworkDataGroup : NetworkDataItem
    {
        [DataMember]
        public FdtList<NetworkDataItem> NetworkDataItems { get; set; }
    }
}
