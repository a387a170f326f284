// Stand-in for Fdt.Frame.ChangedTopologyNodes, a class of the FDT 2 standard (only what the parts call).
using System;

namespace Fdt.Frame
{
    public class ChangedTopologyNodes
    {
    }
}
