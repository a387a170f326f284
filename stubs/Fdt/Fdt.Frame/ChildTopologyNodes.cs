// Stand-in for Fdt.Frame.ChildTopologyNodes, the FDT 2 list of a DTM's child nodes in the topology (only what the parts call).
using Fdt;

namespace Fdt.Frame
{
    public class ChildTopologyNodes : FdtList<TopologyNode>
    {
    }
}
