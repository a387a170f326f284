// Stands in for the FDT 2 standard's Cynorix.Dtm.Network.DeviceAddress<T>: a device address
// wrapping the protocol's own address (T).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class DeviceAddress<T> : DeviceAddress
        where T : ProtocolDeviceAddress
    {
        public DeviceAddress()
        {
        }

        public DeviceAddress(T protocolSpecificDeviceAddress)
            : this(0, protocolSpecificDeviceAddress)
        {
        }

        public DeviceAddress(int id, T protocolSpecificDeviceAddress)
            : base(id)
        {
            ProtocolSpecificDeviceAddress = protocolSpecificDeviceAddress;
        }

        [DataMember(IsRequired = true)]
        public T ProtocolSpecificDeviceAddress { get; set; }

        public override string Address => ProtocolSpecificDeviceAddress?.ToString();

        public override DeviceAddress Clone() => new DeviceAddress<T>(Id, (T)ProtocolSpecificDeviceAddress?.Clone());

        public override string ToString()
        {
            return ProtocolSpecificDeviceAddress?.ToString();
        }
    }
}
