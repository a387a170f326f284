// Stand-in for the FDT 2 standard's Cynorix.Dtm.DeviceIdentInfo<T>: a supported device with its protocol's
// identification and how far the DTM supports it.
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
        public DeviceSupportLevel SupportLevel { get; set; }

        [DataMember]
        public T ProtocolSpecificDeviceIdentInfo { get; set; }
    }
}
