// Stand-in for the FDT 2 standard's Cynorix.Communication.DeviceAddressInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class DeviceAddressInfo : FdtDatatype<DeviceAddressInfo>
    {
    }
}
