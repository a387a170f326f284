// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Comparison
{

    /// <summary>The result of a data set comparison, with the parameters that differ.</summary>
    [DataContract]
    public class ComparisonResult
    {
        public ComparisonResult(bool isDifferent = false)
        {
            IsDifferent = isDifferent;
        }

        [DataMember]
        public bool IsDifferent { get; set; }

        [DataMember]
        public FdtList<ComparisonDetails> Details { get; set; }
    }
}
