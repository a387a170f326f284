// Stand-in for the FDT 2 standard's Cynorix.Dtm.ProcessImage.BusMasterInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.ProcessImage
{
    [DataContract]
    public class BusMasterInfo : FdtDatatype<BusMasterInfo>
    {
    }
}
