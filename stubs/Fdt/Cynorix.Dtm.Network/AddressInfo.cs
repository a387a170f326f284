// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Linq;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{

    /// <summary>A DTM's addresses in one protocol.</summary>
    [DataContract]
    public class AddressInfo
    {
        public AddressInfo(Guid protocolId)
        {
            ProtocolId = protocolId;
            DeviceAddresses = new FdtList<DeviceAddress>();
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public FdtList<DeviceAddress> DeviceAddresses { get; set; }

        /// <summary>A copy whose addresses can be changed without touching this one.</summary>
        public AddressInfo Clone() => new AddressInfo(ProtocolId) { DeviceAddresses = new FdtList<DeviceAddress>(DeviceAddresses.Select(a => a.Clone())) };
    }
}
