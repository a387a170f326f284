// Stand-in for Fdt.BusCategory, the FDT 2 standard's description of a bus protocol a device speaks.
using System;
using System.Runtime.Serialization;

namespace Fdt
{
    [Serializable]
    [DataContract]
    public class BusCategory
    {
        public enum CategoryType
        {
            PRIMITIVE,
            COMPOSITE,
            Unknown,
            Required,
            Supported,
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

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public CategoryType CommunicationType { get; set; }

        public BusCategory(Guid protocolId, string protocolName, CategoryType communicationType = CategoryType.None)
        {
            ProtocolId = protocolId;
            ProtocolName = protocolName;
            CommunicationType = communicationType;
        }

        public string ProtocolName { get; set; }
        public Guid Id => ProtocolId;

        public string Name => ProtocolName;

        public BusCategory Clone() => new BusCategory(ProtocolId, ProtocolName, CommunicationType);
    }
}
