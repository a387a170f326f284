/*
 * Contract that lists the available reports and generates one by integer id into a directory,
 * returning a string.
 */
using System.Threading.Tasks;
using System;
using Fdt;
using Cynorix.Dtm.Reporting;
using System.Threading;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IReportingAsync
    {
        ReportInfo Reports { get; }
        Task<string> GenerateReportAsync(int reportId, Uri directoryPath, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
    }
}
