// Stand-in for Fdt.ApplicationId, a enum of the FDT 2 standard (only what the parts call).
using System;

namespace Fdt
{
    public enum ApplicationId
    {
    }
}
