// Stands in for the FDT 2 standard's Fdt.VerifyException: thrown when an FDT data type finds its
// values invalid (Verify) or cannot be mapped.
using System;

namespace Fdt
{
    [Serializable]
    public class VerifyException : Exception
    {
        public VerifyException(string message)
            : base(message)
        {
        }
    }
}
