// Stand-in for the FDT 2 standard's Cynorix.Dtm.IReporting interface.
using System;
using Fdt;
using Cynorix.Dtm.Reporting;

namespace Cynorix.Dtm
{
    public interface IReporting
    {
        ReportInfo Reports { get; }
        IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelGenerateReport(IAsyncResult asyncResult);
        string EndGenerateReport(IAsyncResult asyncResult);
    }
}
