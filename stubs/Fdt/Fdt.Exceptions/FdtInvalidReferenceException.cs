// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Exceptions
{

    /// <summary>Thrown when a reference (such as a communication reference) is unknown.</summary>
    public class FdtInvalidReferenceException : Exception
    {
        public FdtInvalidReferenceException(string message) : base(message) { }
    }
}
