// Stand-in for Cynorix.Dtm.DtmRequestMessage, the FDT 2 base of a request a DTM UI sends to its DTM (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public abstract class DtmRequestMessage : FdtDatatype<DtmRequestMessage>
    {
    }
}
