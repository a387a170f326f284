// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Frame
{

    /// <summary>A DTM instance in the frame's topology.</summary>
    public class TopologyNode
    {
        public TopologyNode(Guid dtmSystemTag)
        {
            DtmSystemTag = dtmSystemTag;
        }

        public Guid DtmSystemTag { get; }
    }
}
