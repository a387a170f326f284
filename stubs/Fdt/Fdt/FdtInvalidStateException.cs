// Stand-in for Fdt.FdtInvalidStateException, the FDT 2 standard's exception for an operation called in a state that does not allow it (only what the parts call).
using System;

namespace Fdt
{
    public class FdtInvalidStateException : FdtException
    {
        public FdtInvalidStateException()
        {
        }

        public FdtInvalidStateException(string message)
            : base(message)
        {
        }
    }
}
