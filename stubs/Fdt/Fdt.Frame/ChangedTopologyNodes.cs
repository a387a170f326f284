// Stand-in for Fdt.Frame.ChangedTopologyNodes, the FDT 2 standard's pair of a topology node before and after a change.
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame
{
    [DataContract]
    public class ChangedTopologyNodes : FdtDatatype<ChangedTopologyNodes>
    {
        [DataMember]
        public TopologyNode OldTopologyNode { get; set; }

        [DataMember]
        public TopologyNode NewTopologyNode { get; set; }
        public ChangedTopologyNodes(TopologyNode oldTopologyNode, TopologyNode newTopologyNode)
        {
            OldTopologyNode = oldTopologyNode;
            NewTopologyNode = newTopologyNode;
        }
    }
}
