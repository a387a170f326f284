// Stand-in for Cynorix.Dtm.Reporting.ReportGroup, a class of the FDT 2 standard (only what the parts call).
using Fdt;

namespace Cynorix.Dtm.Reporting
{
    public class ReportGroup : ReportItem
    {
        public FdtList<ReportItem> ReportItems { get; set; }
    }
}
