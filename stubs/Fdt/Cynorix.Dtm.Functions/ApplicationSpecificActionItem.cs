// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Functions
{

    /// <summary>A button of the DTM's own the frame shows for a user interface: id, label, description, enabled.</summary>
    [DataContract]
    public class ApplicationSpecificActionItem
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
