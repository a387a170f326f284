// Stand-in for the FDT 2 standard's Cynorix.Communication.DeviceAddressInfo data type: a child's address and the
// result of setting it (only what the parts call).
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class DeviceAddressInfo : FdtDatatype<DeviceAddressInfo>
    {
        public DeviceAddressInfo()
        {
        }

        public DeviceAddressInfo(Guid dtmSystemTag, Guid protocolId, DeviceAddress address)
        {
            DtmSystemTag = dtmSystemTag;
            ProtocolId = protocolId;
            Address = address;
        }

        [DataMember]
        public Guid DtmSystemTag { get; set; }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public DeviceAddress Address { get; set; }

        [DataMember]
        public DeviceAddressSettingResult SettingResultInformation { get; set; }
    }
}
