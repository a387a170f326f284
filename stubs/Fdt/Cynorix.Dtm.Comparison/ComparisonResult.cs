// Stand-in for the FDT 2 standard's Cynorix.Dtm.Comparison.ComparisonResult data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Comparison
{
    [DataContract]
    public class ComparisonResult : FdtDatatype<ComparisonResult>
    {
    }
}
