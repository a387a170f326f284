// Stand-in for the FDT 2 standard's Cynorix.Dtm.DtmRequestMessage data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DtmRequestMessage : FdtDatatype<DtmRequestMessage>
    {
    }
}
