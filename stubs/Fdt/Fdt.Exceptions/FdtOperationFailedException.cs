// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Exceptions
{

    /// <summary>Thrown when an operation cannot be carried out.</summary>
    public class FdtOperationFailedException : Exception
    {
        public FdtOperationFailedException(string message) : base(message) { }
    }
}
