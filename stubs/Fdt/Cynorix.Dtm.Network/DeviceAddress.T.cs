// Stand-in for Cynorix.Dtm.Network.DeviceAddress<T>, an FDT 2 device address holding its protocol's address (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class DeviceAddress<T> : DeviceAddress
        where T : ProtocolDeviceAddress
    {
        public DeviceAddress(T protocolSpecificDeviceAddress)
            : this(0, protocolSpecificDeviceAddress)
        {
        }

        public DeviceAddress(int id, T protocolSpecificDeviceAddress)
            : base(id)
        {
            ProtocolSpecificDeviceAddress = protocolSpecificDeviceAddress;
        }

        [DataMember]
        public T ProtocolSpecificDeviceAddress { get; set; }

        public override string ToString()
        {
            return ProtocolSpecificDeviceAddress?.ToString();
        }
    }
}
