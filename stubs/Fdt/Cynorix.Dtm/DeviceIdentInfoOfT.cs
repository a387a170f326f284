// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{

    /// <summary>A supported device with its protocol-specific identification.</summary>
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
