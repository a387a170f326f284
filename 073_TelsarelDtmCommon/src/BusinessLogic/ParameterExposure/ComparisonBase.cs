/*
 * Maps the asynchronous Begin/Cancel/End comparison calls onto DtmOperation objects run by the
 * operation controller. Each Begin method captures its arguments in a lambda that calls the
 * matching protected abstract compare method, starts the operation asynchronously and returns it
 * as the IAsyncResult. The End method must receive that same object to obtain the
 * ComparisonResult, and Cancel passes it to DtmOperation.Cancel. Derived classes implement only
 * the two abstract compare methods, which receive the operation's context and cancellation token.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Abstract comparison implementation.
    /// </summary>
    internal abstract class ComparisonBase : IComparison
    {
        #region Fields

        /// <summary>
        /// Runs every operation created by the Begin methods; set once in the constructor.
        /// </summary>
        private readonly IDtmOperationController _dtmOperationController;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of the base Comparison implementation.
        /// </summary>
        /// <param name="dtmOperationController">The operation controller for DtmOperations.</param>
        protected ComparisonBase(IDtmOperationController dtmOperationController)
        {
            _dtmOperationController = dtmOperationController;
        }

        #endregion

        #region Methods

        #region IComparison

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not sure how to dispose the DtmOperation.")]
        public IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress,
            AsyncCallback callback, object asyncState)
        {
            // The name identifies the operation. The lambda defers the compare call until the
            // controller runs it with its own context and token, while callback and asyncState are
            // handed to the operation for the caller.
            var asyncResult = new DtmOperation<ComparisonResult>("InstanceDataCompare",
                (context, token) => InstanceDataCompare(datasetToCompare, progress, context, token), callback, asyncState);
            _dtmOperationController.Start(asyncResult, DtmOperationExecutionType.Async);
            return asyncResult;
        }

        public void CancelInstanceDataCompare(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult)
        {
            // Returns the result of an operation started by a Begin method here; the result type
            // must match the DtmOperation<ComparisonResult> created there.
            return DtmOperation<ComparisonResult>.End(asyncResult);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not sure how to dispose the DtmOperation.")]
        public IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var asyncResult = new DtmOperation<ComparisonResult>("DeviceDataCompare",
                (context, token) => DeviceDataCompare(progress, context, token), callback, asyncState);
            _dtmOperationController.Start(asyncResult, DtmOperationExecutionType.Async);
            return asyncResult;
        }

        public void CancelDeviceDataCompare(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
        {
            return DtmOperation<ComparisonResult>.End(asyncResult);
        }

        #endregion

        protected abstract ComparisonResult InstanceDataCompare(IDataset datasetToCompare, ProgressCallback progressCallback,
            DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken);
        protected abstract ComparisonResult DeviceDataCompare(ProgressCallback progressCallback,
            DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken);

        #endregion
    }
}
