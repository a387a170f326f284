// Stand-in for Fdt.Frame.SiblingTopologyNodes, the FDT 2 list of a DTM's sibling nodes in the topology (only what the parts call).
using Fdt;

namespace Fdt.Frame
{
    public class SiblingTopologyNodes : FdtList<TopologyNode>
    {
    }
}
