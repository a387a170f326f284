// Stand-in for the FDT 2 standard's Cynorix.Dtm.DeviceTypeCheckResult data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceTypeCheckResult : FdtDatatype<DeviceTypeCheckResult>
    {
    }
}
