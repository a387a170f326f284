// Stand-in for the FDT 2 standard's DeviceStatus: the status a device reports.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceStatus : FdtDatatype<DeviceStatus>
    {
        public DeviceStatus(StatusFlag flags)
        {
            Flags = flags;
        }

        [DataMember]
        public StatusFlag Flags { get; set; }
    }
}
