// Stand-in for Cynorix.Dtm.Network.NetworkDataItem, the FDT 2 standard's base of a network data entry.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class NetworkDataItem
    {
        public NetworkDataItem Clone()
        {
            return (NetworkDataItem)MemberwiseClone();
        }
    }
}
