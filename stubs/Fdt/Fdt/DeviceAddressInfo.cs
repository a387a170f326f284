// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;

namespace Fdt
{

    /// <summary>The address a parent gives a child DTM in one protocol, and how setting it went.</summary>
    [DataContract]
    public class DeviceAddressInfo
    {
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

        public DeviceAddressInfo Clone() =>
            new DeviceAddressInfo(DtmSystemTag, ProtocolId, Address) { SettingResultInformation = SettingResultInformation };
    }
}
