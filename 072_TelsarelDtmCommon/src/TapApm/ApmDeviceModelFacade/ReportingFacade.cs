using System;
using Cynorix.Dtm;
using Fdt;
using Cynorix.Dtm.Reporting;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    /// <summary>
    /// Implements the APM interface <see cref="IReporting"/> and delegates calls to the task based core implementation
    /// <see cref="IReportingAsync"/>.
    /// </summary>
    public class ReportingFacade : Facade<IReportingAsync>, IReporting
    {
        public ReportingFacade(IReportingAsync reportingAsync)
            : base(reportingAsync)
        {
        }

        #region IReporting implementation

        #region APM methods

        /// <summary>
        /// Core.GenerateReportAsync runs behind the returned IAsyncResult; the caller passes that
        /// same object to EndGenerateReport or CancelGenerateReport.
        /// </summary>
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress,
                                                AsyncCallback callback, object asyncState)
        {
            // APM is implemented with TAP
            return TaskToApm.Begin(Core.GenerateReportAsync,
                reportId, directoryPath, progress,
                callback, asyncState);
        }

        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            // APM is implemented with TAP
            TaskToApm.Cancel(asyncResult);
        }

        /// <summary>
        /// The type argument has to match the result type of GenerateReportAsync, which is string.
        /// </summary>
        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            // APM is implemented with TAP
            return TaskToApm.End<string>(asyncResult);
        }

        #endregion

        /// <summary>
        /// Read from Core on every access; nothing is cached here.
        /// </summary>
        public ReportInfo Reports
        {
            get { return Core.Reports; }
        }

        #endregion IReporting implementation
    }
}
