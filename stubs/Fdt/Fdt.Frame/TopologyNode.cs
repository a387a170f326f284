// Stand-in for Fdt.Frame.TopologyNode, one DTM in the FDT 2 topology (only what the parts call).
using System;

namespace Fdt.Frame
{
    public class TopologyNode
    {
        public Guid DtmSystemTag { get; set; }

        public string ChannelId { get; set; }
    }
}
