// Stand-in for Fdt.FdtOperationCancelledException, the FDT 2 standard's exception for an operation that was cancelled.
using System;

namespace Fdt
{
    public class FdtOperationCancelledException : Exception
    {
        public FdtOperationCancelledException()
        {
        }

        public FdtOperationCancelledException(string message)
            : base(message)
        {
        }
    }
}
