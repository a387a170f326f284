/*
 * Wraps a synchronous comparison, which subclasses supply, in the asynchronous Begin/End/Cancel
 * pattern of IComparison by running it as a DtmOperation through the DTM operation controller.
 * Each Begin method builds an operation around the abstract compare method and starts it. It then
 * returns the operation itself as the IAsyncResult. That same object has to be passed back to the
 * matching End or Cancel method.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    abstract class ComparisonBase : IComparison
    {
        /// <summary>
        /// The shared controller that starts every comparison operation this instance creates.
        /// </summary>
        private readonly IDtmOperationController _dtmOperationController;

        protected abstract ComparisonResult DeviceDataCompare(Fdt.ProgressCallback progressCallback, DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken);
        protected abstract ComparisonResult InstanceDataCompare(IDataset datasetToCompare, Fdt.ProgressCallback progressCallback, Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationContext operationContext, Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationCancellationToken cancellationToken);

        protected ComparisonBase(IDtmOperationController dtmOperationController)
        {
            _dtmOperationController = dtmOperationController;
        }


        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not sure how to dispose the DtmOperation.")]
        public IAsyncResult BeginDeviceDataCompare(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The lambda captures the caller's progress callback; the controller supplies the
            // operation context and cancellation token when it runs it.
            var dtmOperation = new DtmOperation<ComparisonResult>(nameof(DeviceDataCompare), (context, token) => DeviceDataCompare(progress, context, token), callback, asyncState);
            // Device comparison is started as Blocking, while instance comparison is started as
            // NonBlocking.
            _dtmOperationController.Start(dtmOperation, DtmOperationExecutionType.Blocking);
            // The DtmOperation doubles as the IAsyncResult, so EndDeviceDataCompare and
            // CancelDeviceDataCompare can use it directly.
            return dtmOperation;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not sure how to dispose the DtmOperation.")]
        public IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var dtmOperation = new DtmOperation<ComparisonResult>(nameof(InstanceDataCompare), (context, token) => InstanceDataCompare(datasetToCompare, progress, context, token), callback, asyncState);
            _dtmOperationController.Start(dtmOperation, DtmOperationExecutionType.NonBlocking);
            return dtmOperation;
        }

        public void CancelDeviceDataCompare(IAsyncResult asyncResult)
        {
            // Cancel only signals the operation's token; the subclass compare method decides
            // whether to honor it.
            DtmOperation.Cancel(asyncResult);
        }

        public void CancelInstanceDataCompare(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
        {
            // Returns the ComparisonResult produced by the subclass's DeviceDataCompare for this
            // operation.
            return DtmOperation<ComparisonResult>.End(asyncResult);
        }

        public ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult)
        {
            return DtmOperation<ComparisonResult>.End(asyncResult);
        }
    }
}
