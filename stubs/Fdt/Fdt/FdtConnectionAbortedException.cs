// Stand-in for Fdt.FdtConnectionAbortedException, the FDT 2 standard's exception for a connection to the device was aborted (only what the parts call).
using System;

namespace Fdt
{
    public class FdtConnectionAbortedException : FdtException
    {
        public FdtConnectionAbortedException()
        {
        }

        public FdtConnectionAbortedException(string message)
            : base(message)
        {
        }

        public FdtConnectionAbortedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
