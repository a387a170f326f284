// Stand-in for Cynorix.Dtm.Comparison.ComparisonDetails, one difference an FDT 2 comparison found (label, value in the DTM, value in the device or reference) (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Comparison
{
    [DataContract]
    public class ComparisonDetails
    {
        public ComparisonDetails(string label, string valueInInstanceDataSet, string valueInReference)
        {
            Label = label;
            ValueInInstanceDataSet = valueInInstanceDataSet;
            ValueInReference = valueInReference;
        }

        [DataMember]
        public string Label { get; private set; }

        [DataMember]
        public string ValueInInstanceDataSet { get; private set; }

        [DataMember]
        public string ValueInReference { get; private set; }
        [DataMember]
        public string Descriptor { get; set; }
    }
}
