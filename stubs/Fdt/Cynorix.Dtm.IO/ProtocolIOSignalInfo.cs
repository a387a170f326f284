// Stands in for the FDT 2 standard's Cynorix.Dtm.IO.ProtocolIOSignalInfo: the base of a protocol's
// I/O signal description, mapped to an IEC data type.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public abstract class ProtocolIOSignalInfo
    {
        protected abstract IECDatatype GetIECDatatype();
    }
}
