// Stand-in for Cynorix.Dtm.Network.DeviceAddress<T>, the FDT 2 standard's device address holding a protocol-specific address.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class DeviceAddress<TProtocolDeviceAddress> : DeviceAddress
        where TProtocolDeviceAddress : ProtocolDeviceAddress
    {
        public DeviceAddress(TProtocolDeviceAddress protocolSpecificDeviceAddress)
        {
            ProtocolSpecificDeviceAddress = protocolSpecificDeviceAddress;
        }

        [DataMember]
        public TProtocolDeviceAddress ProtocolSpecificDeviceAddress { get; set; }
    }
}
