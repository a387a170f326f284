// Stand-in for the FDT 2 standard's FdtException: the base of the exceptions an FDT object reports.
using System;
using System.Runtime.Serialization;

namespace Fdt
{
    [Serializable]
    public class FdtException : Exception
    {
        public FdtException()
        {
        }

        public FdtException(string message) : base(message)
        {
        }

        public FdtException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected FdtException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
