// Stand-in for Cynorix.Dtm.Network.AddressInfo, the FDT 2 bus addresses of a device for one protocol (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;
using System.Linq;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class AddressInfo
    {
        public AddressInfo()
        {
        }

        public AddressInfo(Guid protocolId)
        {
            ProtocolId = protocolId;
            DeviceAddresses = new FdtList<DeviceAddress>();
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public FdtList<DeviceAddress> DeviceAddresses { get; set; }

        /// <summary>
        /// A copy with its own address list (the addresses themselves are shared).
        /// </summary>
        public AddressInfo Clone()
        {
            var clone = (AddressInfo)MemberwiseClone();
            clone.DeviceAddresses = DeviceAddresses == null ? null : DeviceAddresses.Clone();
            return clone;
        }

        /// <summary>Throws when the info names no protocol or holds a missing address.</summary>
        public void Verify()
        {
            if (ProtocolId == Guid.Empty)
            {
                throw new InvalidOperationException("The address info names no protocol.");
            }

            if (DeviceAddresses != null && DeviceAddresses.Contains(null))
            {
                throw new InvalidOperationException("The address info holds a missing address.");
            }
        }
    }
}
