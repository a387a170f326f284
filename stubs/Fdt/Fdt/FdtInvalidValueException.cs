// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt
{

    /// <summary>Thrown when a value handed to a DTM is not valid.</summary>
    public class FdtInvalidValueException : Exception
    {
        public FdtInvalidValueException(string message) : base(message) { }
    }
}
