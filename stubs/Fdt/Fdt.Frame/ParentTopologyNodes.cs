// Stand-in for Fdt.Frame.ParentTopologyNodes, the FDT 2 list of a DTM's parent nodes in the topology (only what the parts call).
using Fdt;

namespace Fdt.Frame
{
    public class ParentTopologyNodes : FdtList<TopologyNode>
    {
    }
}
