// Stand-in for Cynorix.Dtm.Reporting.ReportItem, a class of the FDT 2 standard (only what the parts call).
using System.Runtime.Serialization;
using Cynorix.Dtm.Functions;

namespace Cynorix.Dtm.Reporting
{
    public abstract class ReportItem
    {
        public string Label { get; set; }
        public string Description { get; set; }

        protected ReportItem()
        {
        }

        protected ReportItem(string label)
        {
            Label = label;
        }

        [DataMember]
        public ApplicationId? ApplicationId { get; set; }
    }
}
