// Stand-in for the FDT 2 standard's Cynorix.Dtm.SupportedTransfer data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public class SupportedTransfer : FdtDatatype<SupportedTransfer>
    {
    }
}
