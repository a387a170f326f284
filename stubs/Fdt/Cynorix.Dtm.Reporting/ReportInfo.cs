// Stand-in for Cynorix.Dtm.Reporting.ReportInfo, a class of the FDT 2 standard (only what the parts call).
using Fdt;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Reporting
{
    public class ReportInfo
    {
        public FdtList<ReportItem> AvailableReports { get; set; }
    }
}
