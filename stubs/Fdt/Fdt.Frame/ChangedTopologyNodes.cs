// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt.Frame
{
    /// <summary>A child node whose identity changed when a topology snippet was inserted: old and new node.</summary>
    public class ChangedTopologyNodes
    {
        public ChangedTopologyNodes(TopologyNode oldTopologyNode, TopologyNode newTopologyNode)
        {
            OldTopologyNode = oldTopologyNode;
            NewTopologyNode = newTopologyNode;
        }

        public TopologyNode OldTopologyNode { get; }

        public TopologyNode NewTopologyNode { get; }
    }
}
