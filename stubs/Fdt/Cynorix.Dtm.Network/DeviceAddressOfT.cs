// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    /// <summary>A device address carrying the protocol's own address type.</summary>
    [DataContract]
    public class DeviceAddress<T> : DeviceAddress where T : ProtocolDeviceAddress
    {
        public DeviceAddress() { }

        public DeviceAddress(int index, T protocolSpecificDeviceAddress)
        {
            Index = index;
            ProtocolSpecificDeviceAddress = protocolSpecificDeviceAddress;
        }

        [DataMember]
        public T ProtocolSpecificDeviceAddress { get; set; }

        public override string Address => ProtocolSpecificDeviceAddress?.ToString();

        public override DeviceAddress Clone() => new DeviceAddress<T>(Index, (T)ProtocolSpecificDeviceAddress?.Clone());
    }
}
