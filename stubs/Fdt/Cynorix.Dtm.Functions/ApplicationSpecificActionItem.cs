// Stand-in for Cynorix.Dtm.Functions.ApplicationSpecificActionItem, a class of the FDT 2 standard (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
{
    [DataContract]
    public class ApplicationSpecificActionItem : FdtDatatype<ApplicationSpecificActionItem>
    {
        public ApplicationSpecificActionItem()
        {
        }

        public ApplicationSpecificActionItem(bool enabled, int actionId, string label, string descriptor)
        {
            Enabled = enabled;
            ActionId = actionId;
            Label = label;
            Descriptor = descriptor;
        }

        [DataMember]
        public int ActionId { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public bool Enabled { get; set; }
        [DataMember]
        public string Descriptor { get; set; }
    }
}
