// Stand-in for Fdt.Frame.TopologyNode, the FDT 2 standard's node of the frame's topology.
using System;

namespace Fdt.Frame
{
    public class TopologyNode
    {
        public Guid DtmSystemTag { get; set; }
    }
}
