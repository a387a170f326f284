// Stand-in for the FDT 2 standard's FdtDatatype<T>: the data-contract base of the standard's data types.
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public abstract class FdtDatatype<T> where T : FdtDatatype<T>
    {
        /// <summary>Deep copy through the data-contract serializer.</summary>
        public virtual T Clone()
        {
            var serializer = new DataContractSerializer(GetType());
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, this);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
