// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Exceptions
{

    /// <summary>Thrown when the connection to a device was aborted.</summary>
    public class FdtConnectionAbortedException : Exception
    {
        public FdtConnectionAbortedException(string message) : base(message) { }
    }
}
