// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Comparison
{

    /// <summary>One parameter that differs: its label ("panel -> parameter"), description and the two values.</summary>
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
        public string Label { get; set; }

        [DataMember]
        public string Descriptor { get; set; }

        [DataMember]
        public string ValueInInstanceDataSet { get; set; }

        /// <summary>The value in the data set compared against (another data set or the device).</summary>
        [DataMember]
        public string ValueInReference { get; set; }
    }
}
