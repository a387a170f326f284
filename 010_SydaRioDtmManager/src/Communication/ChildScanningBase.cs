/*
 * Turns the begin, cancel and end scan calls of IChildScanning into one queued operation per
 * request, run through the injected operation controller. BeginScanRequest wraps the subclass's
 * Scan in a ManualDtmOperation, starts it under a fixed group with the execution type given at
 * construction, and hands that same object back as the IAsyncResult. CancelScanRequest and
 * EndScanRequest cast it back to reach the operation.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.Communication
{
    public abstract class ChildScanningBase : IChildScanning
    {
        /// <summary>
        /// Every scan request started by this class uses this one group name.
        /// </summary>
        private const string ChildScanGroup = "ChildScanGroup";
        private readonly DtmOperationExecutionType _operationExecutionType;
        private readonly IDtmOperationController _scheduler;

        /// <summary>
        /// Implementations perform the scan with the operation, cancellation token and progress
        /// callback; channelId, request and progress are the values captured in BeginScanRequest.
        /// </summary>
        protected abstract void Scan(ManualDtmOperation<FdtList<DeviceScanInfo>> operation, DtmOperationCancellationToken cancellationToken, string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress);

        protected ChildScanningBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
        {
            this._scheduler = scheduler;
            this._operationExecutionType = operationExecutionType;
        }

        IAsyncResult IChildScanning.BeginScanRequest(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<FdtList<DeviceScanInfo>>(
                "ScanRequest",
                (pendingOperation, token) => this.Scan(pendingOperation, token, channelId, request, progress),
                callback,
                asyncState);

            // queue the request and return the pending operation
            this._scheduler.Start(ChildScanGroup, operation, this._operationExecutionType);
            return operation;
        }

        void IChildScanning.CancelScanRequest(IAsyncResult asyncResult)
        {
            // Only an operation of this exact result type, such as one from BeginScanRequest,
            // passes the cast; null or any other IAsyncResult raises ArgumentException before
            // anything is cancelled.
            var operation = asyncResult as ManualDtmOperation<FdtList<DeviceScanInfo>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            operation.Cancel();
        }

        FdtList<DeviceScanInfo> IChildScanning.EndScanRequest(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<FdtList<DeviceScanInfo>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // The returned list comes from the same operation that was handed to Scan.
            return operation.GetResult();
        }
    }
}
