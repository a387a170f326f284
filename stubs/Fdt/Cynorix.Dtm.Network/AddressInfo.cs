// Stand-in for the FDT 2 standard's Cynorix.Dtm.Network.AddressInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class AddressInfo : FdtDatatype<AddressInfo>
    {
    }
}
