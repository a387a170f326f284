/*
 * Abstract base that runs a hardware scan as a scheduled operation that can be cancelled.
 * BeginHardwareScan queues a ManualDtmOperation under one fixed group name, and CancelHardwareScan
 * and EndHardwareScan accept only that operation type. Subclasses supply the scan itself in
 * HardwareScan.
 */
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using System;

namespace SydaRio.DtmManager.FdtIntegration
{
    public abstract class HardwareInformationBase : IHardwareInformation
    {
        /// <summary>
        /// Every scan is started under this one group name.
        /// </summary>
        private const string HardwareInformationGroup = "HardwareInformationJob";

        private readonly IDtmOperationController _scheduler;
        private readonly DtmOperationExecutionType _operationExecutionType;

        protected HardwareInformationBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
        {
            this._scheduler = scheduler;
            this._operationExecutionType = operationExecutionType;
        }

        public IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The lambda captures protocolId and progress, so the scan body receives them when the
            // scheduler runs it. asyncState is passed on for the callback.
            ManualDtmOperation<DeviceScanInfo> operation = new ManualDtmOperation<DeviceScanInfo>("HardwareScan", (op, token) => this.HardwareScan(op, token, protocolId, progress), callback, asyncState);
            _scheduler.Start(HardwareInformationGroup, operation, _operationExecutionType);
            return operation;
        }

        public void CancelHardwareScan(IAsyncResult asyncResult)
        {
            // A null value, or any IAsyncResult of another operation type, gets an
            // ArgumentException.
            ManualDtmOperation<DeviceScanInfo> operation = asyncResult as ManualDtmOperation<DeviceScanInfo>;
            if (asyncResult == null || operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            operation.Cancel();
        }

        public DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult)
        {
            ManualDtmOperation<DeviceScanInfo> manualOperation = asyncResult as ManualDtmOperation<DeviceScanInfo>;
            if (asyncResult == null || manualOperation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            // Returns the operation's DeviceScanInfo result.
            return manualOperation.GetResult();
        }

        /// <summary>
        /// Receives the running operation and the cancellation token from the scheduler, together
        /// with the protocol and progress passed to BeginHardwareScan.
        /// </summary>
        protected abstract void HardwareScan(ManualDtmOperation<DeviceScanInfo> operation, DtmOperationCancellationToken cancellationToken, Guid protocolId, ProgressCallback progress);
    }
}
