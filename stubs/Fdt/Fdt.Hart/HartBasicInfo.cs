// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Hart
{

    /// <summary>The HART protocol as the FDT standard names it.</summary>
    public static class HartBasicInfo
    {
        public const string ProtocolName = "HART";

        public static Guid ProtocolId { get; } = new Guid("036D1498-387B-11D4-86E1-00E0987270B9");
    }
}
