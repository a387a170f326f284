// Stand-in for the FDT 2 standard's Cynorix.Dtm.DtmEventMessage data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public abstract class DtmEventMessage : FdtDatatype<DtmEventMessage>
    {
    }
}
