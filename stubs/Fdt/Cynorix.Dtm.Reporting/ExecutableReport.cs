// Stand-in for Cynorix.Dtm.Reporting.ExecutableReport, a class of the FDT 2 standard (only what the parts call).
using Fdt;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Reporting
{
    public class ExecutableReport : ReportItem
    {
        public int ReportId { get; set; }
        public bool ContainsOnlineData { get; set; }
        public int? LinkedFunctionId { get; set; }

        public ExecutableReport()
        {
        }

        public ExecutableReport(string label, bool requiresOnline, int reportId)
            : base(label)
        {
            RequiresOnline = requiresOnline;
            ReportId = reportId;
        }

        [DataMember]
        public bool RequiresOnline { get; set; }
    }
}
