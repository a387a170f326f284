// Stand-in for the FDT 2 standard's Cynorix.Dtm.Network.NetworkData data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class NetworkData : FdtDatatype<NetworkData>
    {
    }
}
