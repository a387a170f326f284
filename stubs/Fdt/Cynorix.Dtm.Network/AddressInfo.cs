// Stand-in for Cynorix.Dtm.Network.AddressInfo, the FDT 2 standard's device addresses of a DTM for one protocol.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class AddressInfo
    {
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
    }
}
