// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Reporting
{

    /// <summary>A report the frame can have the DTM generate, by id.</summary>
    [DataContract]
    public class ExecutableReport : ReportItem
    {
        public ExecutableReport(string label, bool requiresOnline, int reportId)
            : base(label)
        {
            RequiresOnline = requiresOnline;
            ReportId = reportId;
        }

        [DataMember]
        public bool RequiresOnline { get; set; }

        [DataMember]
        public int ReportId { get; set; }

        /// <summary>The function that shows the same data as the report.</summary>
        [DataMember]
        public int? LinkedFunctionId { get; set; }
    }
}
