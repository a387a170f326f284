// Stand-in for Fdt.FdtInvalidReferenceException, the FDT 2 standard's exception for an invalid reference (for example an unknown IAsyncResult).
using System;

namespace Fdt
{
    public class FdtInvalidReferenceException : Exception
    {
        public FdtInvalidReferenceException()
        {
        }

        public FdtInvalidReferenceException(string message)
            : base(message)
        {
        }
    }
}
