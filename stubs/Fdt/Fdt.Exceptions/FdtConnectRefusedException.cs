// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Exceptions
{

    /// <summary>Thrown when a device refuses a connection.</summary>
    public class FdtConnectRefusedException : Exception
    {
        public FdtConnectRefusedException(string message) : base(message) { }
    }
}
