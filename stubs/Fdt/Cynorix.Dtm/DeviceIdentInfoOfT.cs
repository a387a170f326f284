// Stand-in for the FDT 2 standard's Cynorix.Dtm.DeviceIdentInfo<T>: the protocol-specific identity of a supported device type, with its support level.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DeviceIdentInfo<T> : DeviceIdentInfo where T : ProtocolDeviceIdentInfo
    {
        public DeviceIdentInfo(DeviceSupportLevel supportLevel, T protocolSpecificDeviceIdentInfo)
        {
            SupportLevel = supportLevel;
            ProtocolSpecificDeviceIdentInfo = protocolSpecificDeviceIdentInfo;
        }

        [DataMember]
        public DeviceSupportLevel SupportLevel { get; private set; }

        [DataMember]
        public T ProtocolSpecificDeviceIdentInfo { get; private set; }
    }
}
