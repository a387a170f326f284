// Stand-in for Fdt.FdtLockDatasetException, the FDT 2 standard's exception for a dataset that could not be locked.
using System;

namespace Fdt
{
    public class FdtLockDatasetException : Exception
    {
        public FdtLockDatasetException()
        {
        }

        public FdtLockDatasetException(string message)
            : base(message)
        {
        }
    }
}
