// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;
using Cynorix.Dtm.Functions;

namespace Cynorix.Dtm.Reporting
{

    /// <summary>A report a DTM offers.</summary>
    [DataContract]
    public abstract class ReportItem
    {
        protected ReportItem(string label)
        {
            Label = label;
        }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public ApplicationId? ApplicationId { get; set; }
    }
}
