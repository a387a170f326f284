// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Reporting
{

    /// <summary>The reports a DTM offers.</summary>
    [DataContract]
    public class ReportInfo
    {
        [DataMember]
        public Fdt.FdtList<ReportItem> AvailableReports { get; set; }
    }
}
