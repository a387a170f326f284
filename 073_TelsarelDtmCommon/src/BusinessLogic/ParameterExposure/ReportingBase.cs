/*
 * Adapts report generation to the Begin, End and Cancel pattern of IReporting. BeginGenerateReport
 * wraps the abstract GenerateReport in a DtmOperation<string>, starts it in the background and
 * returns that operation as the IAsyncResult. The caller passes the same object to
 * EndGenerateReport for the string result, or to CancelGenerateReport to stop it. Subclasses
 * supply the list of reports and do the actual generation.
 */
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public abstract class ReportingBase : IReporting
    {
        protected readonly IDtmComponent _dtmComponent;

        protected ReportingBase(IDtmComponent dtmComponent)
        {
            _dtmComponent = dtmComponent;
        }

        public abstract Cynorix.Dtm.Reporting.ReportInfo Reports { get; }

        /// <summary>Begins the generate report asynchronous.</summary>
        /// <param name="reportId">The report ID.</param>
        /// <param name="directoryPath">The directory path.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, Fdt.ProgressCallback progress,
                                                AsyncCallback callback, object asyncState)
        {
            // The lambda captures the request arguments and hands GenerateReport the context and
            // cancellation token that the operation provides, so the report runs under the
            // operation's own token.
            var operation = new DtmOperation<string>("GenerateReport", (context, token) =>
                GenerateReport(reportId, directoryPath, context, token, progress), callback, asyncState);

            _dtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Background);

            return operation;
        }

        /// <summary>Cancels the generate report.</summary>
        /// <param name="asyncResult">The async result.</param>
        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        /// <summary>Ends the generate report asynchronous.</summary>
        /// <param name="asyncResult">The async result.</param>
        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            return DtmOperation<string>.End(asyncResult);
        }

        /// <summary>
        /// Runs inside the background operation, and its return value is what EndGenerateReport
        /// yields.
        /// </summary>
        protected abstract string GenerateReport(int reportId, Uri directoryPath, DtmOperationContext operationContext,
                                                 DtmOperationCancellationToken cancellationToken,
                                                 Fdt.ProgressCallback progressCallback);
    }
}
