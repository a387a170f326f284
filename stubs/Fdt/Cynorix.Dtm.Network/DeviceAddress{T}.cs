// Stands in for the FDT 2 standard's Cynorix.Dtm.Network.DeviceAddress<T>: a device address
// wrapping the protocol's own address (T).
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class DeviceAddress<T> : DeviceAddress where T : ProtocolDeviceAddress
    {
        public DeviceAddress(UInt16 index, T protocolSpecificDeviceAddress)
        {
            Index = index;
            ProtocolSpecificDeviceAddress = protocolSpecificDeviceAddress;
        }

        [DataMember]
        public UInt16 Index { get; set; }

        [DataMember(IsRequired = true)]
        public T ProtocolSpecificDeviceAddress { get; set; }
    }
}
