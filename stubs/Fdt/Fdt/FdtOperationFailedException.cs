// Stand-in for Fdt.FdtOperationFailedException, the FDT 2 standard's exception for an operation that failed.
using System;

namespace Fdt
{
    public class FdtOperationFailedException : Exception
    {
        public FdtOperationFailedException()
        {
        }

        public FdtOperationFailedException(string message)
            : base(message)
        {
        }
    }
}
