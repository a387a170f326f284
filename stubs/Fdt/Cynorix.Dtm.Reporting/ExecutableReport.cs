// Stand-in for Cynorix.Dtm.Reporting.ExecutableReport, a class of the FDT 2 standard (only what the parts call).
using Fdt;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Reporting
{
    /// <summary>
    /// Report entry whose constructor copies containsOnlineData into both ContainsOnlineData and
    /// RequiresOnline.
    /// </summary>
    public class ExecutableReport : ReportItem
    {
        public ExecutableReport()
        {
        }

        public ExecutableReport(string label, bool containsOnlineData, int reportId)
        {
            Label = label;
            ContainsOnlineData = containsOnlineData;
            RequiresOnline = containsOnlineData;
            ReportId = reportId;
        }

        public int ReportId { get; set; }
        public bool ContainsOnlineData { get; set; }
        public int? LinkedFunctionId { get; set; }

        [DataMember]
        public bool RequiresOnline { get; set; }
    }
}
