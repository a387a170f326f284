// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt
{
    /// <summary>Thrown when the frame does not lock a DTM's dataset for a transaction.</summary>
    public class FdtLockDatasetException : Exception
    {
        public FdtLockDatasetException() : base("The dataset could not be locked.") { }

        public FdtLockDatasetException(string message) : base(message) { }
    }
}
