// Stand-in for Fdt.Transformers.FdtXmlTransformationException, thrown when an FDT 1.2 XML document cannot be transformed (only what the parts call).
using System;

namespace Fdt.Transformers
{
    [Serializable]
    public class FdtXmlTransformationException : Exception
    {
        public FdtXmlTransformationException(string message)
            : base(message)
        {
        }

        public FdtXmlTransformationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
