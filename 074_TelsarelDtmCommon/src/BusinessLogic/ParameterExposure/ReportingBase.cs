/*
 * Base for report generation through IReporting. BeginGenerateReport wraps the subclass's
 * GenerateReport in a DtmOperation and starts it on the component's operation runner. It returns
 * that operation as the IAsyncResult, which EndGenerateReport and CancelGenerateReport take back.
 * Subclasses supply the report list and the generation itself.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Reporting;
using DtmOperationExecutionType = Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Provides methods for generating various report artefacts for the DTM.
    /// </summary>
    public abstract class ReportingBase : IReporting
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dtmComponent"></param>
        protected ReportingBase(IDtmComponent dtmComponent)
        {
            _dtmComponent = dtmComponent;
        }

        /// <summary>
        /// Provides report documents on Report instances.
        /// </summary>
        public abstract ReportInfo Reports { get; }

        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, Object asyncState)
        {
            // The lambda captures reportId, directoryPath and progress, and gets the context and
            // cancellation token from the operation when it runs.
            DtmOperation<string> dtmOperation = new DtmOperation<string>(
                "GenerateReport",
                (context, token) => GenerateReport(reportId, directoryPath, context, token, progress),
                callback,
                asyncState);

            // The execution type is fixed to Synchronous for every report.
            _dtmComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous);
            return dtmOperation;
        }

        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            // Pass the object BeginGenerateReport returned; the string it yields is the one the
            // GenerateReport delegate produced.
            return DtmOperation<string>.End(asyncResult);
        }

        protected abstract string GenerateReport(
            int reportId,
            Uri directoryPath,
            DtmOperationContext operationContext,
            DtmOperationCancellationToken cancellationToken,
            ProgressCallback progressCallback);

        protected readonly IDtmComponent _dtmComponent;
    }
}
