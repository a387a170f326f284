// Stands in for the FDT standard's Fdt.BusCategory: a protocol (bus category) a DTM supports or requires.
using System;

namespace Fdt
{
    [Serializable]
    public class BusCategory
    {
        public enum CategoryType
        {
            Unknown,
            Required,
            Supported
        }

        public BusCategory(Guid protocolId, string protocolName, CategoryType communicationType)
        {
            ProtocolId = protocolId;
            ProtocolName = protocolName;
            CommunicationType = communicationType;
        }

        public Guid ProtocolId { get; set; }

        public string ProtocolName { get; set; }

        public CategoryType CommunicationType { get; set; }
    }
}
