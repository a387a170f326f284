// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Exceptions
{

    /// <summary>Thrown when a communication request cannot be carried out.</summary>
    public class FdtCommunicationErrorException : Exception
    {
        public FdtCommunicationErrorException(string message) : base(message) { }
    }
}
