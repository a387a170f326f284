using System;
using System.IO;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.References
{
    /// <summary>
    /// Copy and stream members of <see cref="ReferenceType{TIdType}"/>.
    /// </summary>
    public partial class ReferenceType<TIdType>
    {
        /// <summary>
        /// References are immutable, so the value itself serves as its copy.
        /// </summary>
        public object CreateDeepCopy(object value)
        {
            return value;
        }

        public void WriteValueToStream(object value, Stream outStream)
        {
            throw new NotSupportedException("Writing a ReferencePath to a stream is not supported.");
        }

        public object ReadValueFromStream(Stream inStream)
        {
            throw new NotSupportedException("Reading a ReferencePath from a stream is not supported.");
        }
    }
}
