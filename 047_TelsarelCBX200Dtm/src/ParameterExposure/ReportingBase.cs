namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Reporting;
    using System;

    /// <summary>
    /// Implements reporting.
    /// </summary>
    public abstract class ReportingBase : IReporting
    {
        /// <summary>
        /// Used only to start report generation through the component's operation scheduler.
        /// </summary>
        private readonly IDtmComponent _dtmComponent;

        /// <summary>
        /// Gets the collection of available reports.
        /// </summary>
        public abstract ReportInfo Reports { get; }

        /// <summary>
        /// Generate selected report identified by the report identifier.
        /// </summary>
        /// <param name="reportId">Report identifier.</param>
        /// <param name="directoryPath">An <see cref="Uri"/> containing the directory path to the location where the report should be created.</param>
        /// <param name="operationContext">DTM operation context.</param>
        /// <param name="cancellationToken">Cancellation token for the long-running operation.</param>
        /// <param name="progressCallback">A method to be called when progress is made.</param>
        /// <returns>File name of the generated report file.</returns>
        protected abstract string GenerateReport(int reportId, Uri directoryPath, Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken, ProgressCallback progressCallback);


        /// <summary>
        /// Creates a new instance of the class with initialized device model.
        /// </summary>
        /// <param name="dtmComponent"></param>
        protected ReportingBase(IDtmComponent dtmComponent)
        {
            _dtmComponent = dtmComponent;
        }

        #region IReporting Members
        /// <summary>
        /// Begins an asynchronous generating report.
        /// </summary>
        /// <param name="reportId">Report identifier.</param>
        /// <param name="directoryPath">An <see cref="Uri"/> containing the directory path to the location where the report should be created.</param>
        /// <param name="progress">A method to be called when progress is made.</param>
        /// <param name="callback">An <see cref="AsyncCallback"/> delegate that references the method to invoke when the operation is complete.</param>
        /// <param name="asyncState">A user-provided object that distinguishes this particular asynchronous request from other requests.</param>
        /// <returns>An <see cref="IAsyncResult"/> that represents the asynchronous operation, which could still be pending.</returns>
        /// <exception cref="FdtInvalidArgumentException"><paramref name="reportId"/> is unknown by the DTM.</exception>
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The operation wraps the derived class's GenerateReport; the lambda captures the
            // arguments so they reach it when the scheduler runs it, not now.
            var dtmOperation = new DtmOperation<string>(
                "GenerateReport",
                (context, token) => GenerateReport(reportId, directoryPath, context, token, progress),
                callback,
                asyncState);

            // Runs on the frame application channel; the returned object is the IAsyncResult that
            // the cancel and end methods expect.
            _dtmComponent.DtmOperation.Start(dtmOperation, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.FdtApplicationChannel);
            // Returned right after scheduling, so the report may not exist yet; the caller gets
            // the file name from EndGenerateReport.
            return dtmOperation;
        }


        /// <summary>
        /// Cancels the asynchronous call for the generating report.
        /// </summary>
        /// <param name="asyncResult">An <see cref="IAsyncResult"/> that represents an asynchronous call associated with a DTM operation.</param>
        /// <exception cref="FdtException"><paramref name="asyncResult"/> is <see langword="null" />.</exception>
        /// <exception cref="FdtException"><paramref name="asyncResult"/> is not an instance of <see cref="DtmOperation{T}"/> returned by <see cref="BeginGenerateReport"/> method.</exception>
        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            // Cancellation is forwarded to the operation; GenerateReport as shown never checks its
            // token, so an operation already running may still finish.
            Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation.Cancel(asyncResult);
        }

        
        /// <summary>
        /// Ends an asynchronous generating report.
        /// </summary>
        /// <param name="asyncResult">An <see cref="IAsyncResult"/> that represents the asynchronous operation of <see cref="BeginGenerateReport"/> method.</param>
        /// <returns>File name of the generated report file.</returns>
        /// <exception cref="FdtException"><paramref name="asyncResult"/> is <see langword="null" />.</exception>
        /// <exception cref="FdtException"><paramref name="asyncResult"/> is not an instance of <see cref="DtmOperation{T}"/> returned by <see cref="BeginGenerateReport"/> method.</exception>
        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            // Returns the file name from GenerateReport, or raises the exception the operation
            // ended with.
            return DtmOperation<string>.End(asyncResult);
        }
        #endregion
    }
}
