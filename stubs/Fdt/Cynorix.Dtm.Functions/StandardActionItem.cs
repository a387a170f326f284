// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{

    /// <summary>A standard button the frame shows for a user interface, and whether it is enabled.</summary>
    [DataContract]
    public class StandardActionItem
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
