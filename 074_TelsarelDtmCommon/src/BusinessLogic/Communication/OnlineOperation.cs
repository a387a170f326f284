/*
 * Exposes upload and download of parameter data as DTM online operations, only when the user was
 * at Engineer level at construction time. ReadDataFromDevice and WriteDataToDevice report 20
 * percent, hand the whole transfer to the sync service's load or store call, report 100 percent
 * and mark the operation completed. Any exception from those steps is stored on the operation
 * instead of being thrown. The device status is always reported as Operate without any device
 * access.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using static Fdt.UserInfo;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public class OnlineOperation : OnlineOperationBase
    {
        private readonly ISyncService _syncService;
        private readonly bool _userLevelIsEngineer;

        public OnlineOperation(DeviceModelBase deviceModel, ISyncService syncService)
            : base(deviceModel, DtmOperationExecutionType.SingleThreaded)
        {
            _syncService = syncService;
            // Read once here; a later change of the user's level does not change what
            // GetSupportedTransfers reports for this instance.
            _userLevelIsEngineer = deviceModel.DtmComponent.RuntimeInformation.UserInfo.Level == UserLevel.Engineer;
        }

        protected override SupportedTransfer GetSupportedTransfers()
        {
            if (!_userLevelIsEngineer)
            {
                // Every level other than Engineer gets no transfers at all.
                return SupportedTransfer.None;
            }

            return SupportedTransfer.Upload | SupportedTransfer.Download;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Okay here. Exception handling is done in receiver of operation.")]
        protected override void ReadDataFromDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progressCallback)
        {
            if (operation == null)
            {
                // Thrown before the try, so a null operation reaches the caller directly instead
                // of going through SetException.
                throw new ArgumentNullException("operation");
            }

            try
            {
                var progress = new ProgressInfo(0);
                // Starts at 0, so the first report is 20; no further progress is reported until
                // the sync call returns and 100 is reported.
                progress.PercentComplete += 20;
                // The callback is optional; without one the transfer runs with no progress
                // reports.
                if (progressCallback != null)
                {
                    progressCallback(progress, null);
                }

                // Upload Parameter settings
                _syncService.LoadDataFromDevice();

                // Return result
                progress.PercentComplete = 100;
                if (progressCallback != null)
                {
                    progressCallback(progress, null);
                }

                operation.SetCompleted();
            }
            catch (Exception e)
            {
                // The method returns normally; the 100 percent report and SetCompleted are
                // skipped, and the operation's receiver handles the error.
                operation.SetException(e);
            }
        }

        protected override void ReadDeviceStatus(ManualDtmOperation<DeviceStatus> operation, ProgressCallback progressCallback)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            // A fixed result, with no communication with the device.
            operation.SetResult(new DeviceStatus(StatusFlag.Operate));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Okay here. Exception handling is done in receiver of operation.")]
        protected override void WriteDataToDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progressCallback)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            try
            {
                var progress = new ProgressInfo(0);
                progress.PercentComplete += 20;
                if (progressCallback != null)
                {
                    progressCallback(progress, null);
                }

                // Same progress and error pattern as ReadDataFromDevice, with the sync service's
                // store call doing the whole write.
                _syncService.StoreDataToDevice();

                progress.PercentComplete = 100;
                if (progressCallback != null)
                {
                    progressCallback(progress, null);
                }

                operation.SetCompleted();
            }
            catch (Exception e)
            {
                operation.SetException(e);
            }
        }
    }
}
