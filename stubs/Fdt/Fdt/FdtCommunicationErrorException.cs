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

        public FdtCommunicationErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>The communication error the device or the channel reported.</summary>
        public Cynorix.Communication.CommunicationError OccuredError { get; set; }
    }
}
