// Stand-in for Cynorix.Dtm.Comparison.ComparisonResult, the FDT 2 result of comparing a dataset with another or with the device (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Comparison
{
    [DataContract]
    public class ComparisonResult : FdtDatatype<ComparisonResult>
    {
        public ComparisonResult()
        {
        }

        public ComparisonResult(bool isDifferent)
        {
            IsDifferent = isDifferent;
        }

        [DataMember]
        public bool IsDifferent { get; set; }

        [DataMember]
        public FdtList<ComparisonDetails> Details { get; set; }
    }
}
