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
            Active,
            Communication,
            Master,
            Standard,
            DataExchange,
            StandardProtocol,
            None,
            Slave,
            /// <summary>A field bus the device is reached through.</summary>
            Field,
            /// <summary>A protocol the DTM's channels offer to child devices (e.g. HART behind a gateway).</summary>
            ChildDeviceCategory,
            /// <summary>The bus protocol a communication DTM drives itself.</summary>
            BusProtocol,
            /// <summary>A device's own (vendor) protocol towards its children.</summary>
            DeviceImplementationSpecific,
            /// <summary>A manufacturer-defined protocol.</summary>
            Manufacturer,
            /// <summary>A device's local (in-rail) bus towards its modules.</summary>
            LocalBus
        }

        public BusCategory()
        {
        }

        public BusCategory(Guid protocolId, string name)
            : this(protocolId, name, CategoryType.Unknown)
        {
        }

        public BusCategory(Guid protocolId, string name, CategoryType communicationType)
        {
            ProtocolId = protocolId;
            Name = name;
            CommunicationType = communicationType;
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public CategoryType CommunicationType { get; set; }

        /// <summary>The protocol's name; the same value as <see cref="Name"/>.</summary>
        public string ProtocolName
        {
            get { return Name; }
            set { Name = value; }
        }

        public Guid Id => ProtocolId;

        public BusCategory Clone()
        {
            return (BusCategory)MemberwiseClone();
        }
    }
}
