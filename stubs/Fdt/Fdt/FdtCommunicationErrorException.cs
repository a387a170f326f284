// Stand-in for Fdt.FdtCommunicationErrorException, the FDT 2 standard's exception for a communication that failed (only what the parts call).
using System;

namespace Fdt
{
    public class FdtCommunicationErrorException : FdtException
    {
        public FdtCommunicationErrorException()
        {
        }

        public FdtCommunicationErrorException(string message)
            : base(message)
        {
        }
    }
}
