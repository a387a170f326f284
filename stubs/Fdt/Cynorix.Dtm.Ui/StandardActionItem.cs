// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.StandardActionItem data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Ui
{
    [DataContract]
    public class StandardActionItem : FdtDatatype<StandardActionItem>
    {
        public StandardActionItem(bool enabled, StandardActionId actionId)
        {
            Enabled = enabled;
            ActionId = actionId;
        }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public StandardActionId ActionId { get; set; }
    }
}
