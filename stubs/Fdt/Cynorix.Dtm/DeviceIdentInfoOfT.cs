// Stand-in for the FDT 2 standard's Cynorix.Dtm.DeviceIdentInfo<T>: the protocol-specific identity of a supported device type, with its support level.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceIdentInfo<T> : DeviceIdentInfo where T : ProtocolDeviceIdentInfo
    {
        public DeviceIdentInfo(DeviceSupportLevel supportLevel, T protocolSpecificDeviceIdentInfo)
            : base(supportLevel)
        {
            ProtocolSpecificDeviceIdentInfo = protocolSpecificDeviceIdentInfo;
        }

        [DataMember]
        public T ProtocolSpecificDeviceIdentInfo { get; set; }

        public override ProtocolDeviceIdentInfo ProtocolIdentInfo => ProtocolSpecificDeviceIdentInfo;
    }
}
