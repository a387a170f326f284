// Stand-in for Fdt.BusCategory, the FDT 2 standard's description of a bus protocol a device speaks.
using System;
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class BusCategory
    {
        public enum CategoryType
        {
            PRIMITIVE,
            COMPOSITE,
            Active,
            Standard,
            DataExchange,
            StandardProtocol,
        }

        public BusCategory()
        {
        }

        public BusCategory(Guid protocolId, string name, CategoryType communicationType = CategoryType.PRIMITIVE)
        {
            ProtocolId = protocolId;
            Name = name;
            CommunicationType = communicationType;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public CategoryType CommunicationType { get; set; }
    }
}
