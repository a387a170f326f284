// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.ApplicationSpecificActionItem data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Ui
{
    [DataContract]
    public class ApplicationSpecificActionItem : FdtDatatype<ApplicationSpecificActionItem>
    {
        public ApplicationSpecificActionItem(bool enabled, int actionId, string label, string descriptor)
        {
            Enabled = enabled;
            ActionId = actionId;
            Label = label;
            Descriptor = descriptor;
        }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public int ActionId { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Descriptor { get; set; }
    }
}
