// Stand-in for Fdt.FdtCancelFailedException, the FDT 2 standard's exception for a cancel request that could not be carried out.
using System;

namespace Fdt
{
    public class FdtCancelFailedException : Exception
    {
        public FdtCancelFailedException()
        {
        }

        public FdtCancelFailedException(string message)
            : base(message)
        {
        }
    }
}
