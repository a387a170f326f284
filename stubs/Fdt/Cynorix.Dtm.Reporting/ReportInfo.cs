// Stand-in for the FDT 2 standard's Cynorix.Dtm.Reporting.ReportInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Reporting
{
    [DataContract]
    public class ReportInfo : FdtDatatype<ReportInfo>
    {
    }
}
