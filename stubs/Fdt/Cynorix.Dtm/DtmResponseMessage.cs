// Stand-in for Cynorix.Dtm.DtmResponseMessage, the FDT 2 base of a DTM's answer to a DtmRequestMessage (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public abstract class DtmResponseMessage : FdtDatatype<DtmResponseMessage>
    {
    }
}
