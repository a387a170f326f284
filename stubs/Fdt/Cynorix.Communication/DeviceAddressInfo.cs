// Stand-in for Cynorix.Communication.DeviceAddressInfo, a class of the FDT 2 standard: a child's address and the
// result of setting it (only what the parts call).
using System;

namespace Cynorix.Communication
{
    public class DeviceAddressInfo
    {
        public Guid DtmSystemTag { get; set; }

        public DeviceAddressSettingResult SettingResultInformation { get; set; }

        public DeviceAddressInfo Clone()
        {
            return (DeviceAddressInfo)MemberwiseClone();
        }
    }
}
