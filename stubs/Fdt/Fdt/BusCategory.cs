// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Fdt
{

    /// <summary>A fieldbus protocol (category) a DTM supports, and its role in it.</summary>
    [DataContract]
    public class BusCategory
    {
        /// <summary>The DTM's role: master (offers the protocol to children), slave (is reached through it), none.</summary>
        public enum CategoryType
        {
            None,
            Master,
            Slave,
            /// <summary>A protocol the DTM's channels offer to child devices (e.g. HART behind a gateway).</summary>
            ChildDeviceCategory,
            /// <summary>The bus protocol a communication DTM drives itself.</summary>
            BusProtocol,
            /// <summary>A device's own (vendor) protocol towards its children.</summary>
            DeviceImplementationSpecific
        }

        public BusCategory(Guid protocolId, string protocolName, CategoryType communicationType = CategoryType.None)
        {
            ProtocolId = protocolId;
            ProtocolName = protocolName;
            CommunicationType = communicationType;
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        public Guid Id => ProtocolId;

        [DataMember]
        public string ProtocolName { get; set; }

        public string Name => ProtocolName;

        [DataMember]
        public CategoryType CommunicationType { get; set; }

        public BusCategory Clone() => new BusCategory(ProtocolId, ProtocolName, CommunicationType);
    }
}
