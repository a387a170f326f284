// Stand-in for Fdt.Frame.ChangedTopologyNodes, the FDT 2 standard's pair of a topology node before and after a change.
namespace Fdt.Frame
{
    public class ChangedTopologyNodes
    {
        public TopologyNode OldTopologyNode { get; set; }

        public TopologyNode NewTopologyNode { get; set; }
    }
}
