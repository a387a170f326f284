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
            COMPOSITE
        }

        public BusCategory()
        {
        }

        public BusCategory(Guid protocolId, string protocolName)
        {
            ProtocolId = protocolId;
            ProtocolName = protocolName;
        }

        [DataMember]
        public string ProtocolName { get; set; }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public CategoryType CommunicationType { get; set; }
    }
}
