// Stand-in for Cynorix.Dtm.Functions.StandardActionItem, a class of the FDT 2 standard (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Functions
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
        public StandardActionId ActionId { get; set; }
        [DataMember]
        public bool Enabled { get; set; }
    }
}
