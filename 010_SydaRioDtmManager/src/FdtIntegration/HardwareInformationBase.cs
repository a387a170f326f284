/*
 * Runs a hardware scan asynchronously in the Begin, Cancel and End style. BeginHardwareScan wraps
 * the derived HardwareScan in a ManualDtmOperation producing DeviceScanInfo, then starts it on the
 * given controller under a fixed group name with the execution type chosen at construction. It
 * returns the operation as the IAsyncResult, and CancelHardwareScan and EndHardwareScan cast that
 * result back.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.FdtIntegration
{
    public abstract class HardwareInformationBase : IHardwareInformation
    {
        private readonly IDtmOperationController _scheduler;
        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Scans from every instance of this class start under this same group name.
        /// </summary>
        private const string HardwareInformationGroup = "HardwareInformationJob";

        /// <summary>
        /// Receives the operation, its cancellation token, and the protocolId and progress callback
        /// given to BeginHardwareScan, unchanged.
        /// </summary>
        protected abstract void HardwareScan(ManualDtmOperation<DeviceScanInfo> operation, DtmOperationCancellationToken cancellationToken, Guid protocolId, ProgressCallback progress);

        protected HardwareInformationBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
        {
            _scheduler = scheduler;
            _operationExecutionType = operationExecutionType;
        }

        public IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<DeviceScanInfo>("HardwareScan", (dtmOperation, token) => HardwareScan(dtmOperation, token, protocolId, progress), callback, asyncState);
            _scheduler.Start(HardwareInformationGroup, operation, _operationExecutionType);
            return operation;
        }

        /// <summary>
        /// Throws ArgumentException for a null or foreign IAsyncResult; otherwise it cancels the
        /// operation.
        /// </summary>
        public void CancelHardwareScan(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<DeviceScanInfo>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            operation.Cancel();
        }

        /// <summary>
        /// Accepts only what BeginHardwareScan returned. A null or foreign IAsyncResult throws
        /// ArgumentException, otherwise the operation's result is returned.
        /// </summary>
        public DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<DeviceScanInfo>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            return operation.GetResult();
        }
    }
}
