/*
 * Runs device upload, download and status reads as asynchronous operations and reports uploads and
 * downloads to the audit trail. Each Begin method wraps an abstract hook in a ManualDtmOperation
 * and starts it through the device model's DtmComponent in one shared group. It then returns that
 * operation as the IAsyncResult that the matching End or Cancel method expects. On success,
 * EndReadDataFromDevice and EndWriteDataToDevice update the data-state flags; in every outcome
 * they send an end notification (success, cancelled or failure) and rethrow any exception. Derived
 * classes supply the actual transfer, status read and supported-transfer set.
 */
using System;
using System.Reflection;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.ParameterExposure.AuditTrail;

namespace SydaRio.DtmManager.Communication
{
    public abstract class OnlineOperationBase : IOnlineOperation
    {
        /// <summary>
        /// Group name passed to every Start call, so reads, writes and status reads all run in the
        /// same operation group.
        /// </summary>
        private const string OnlineOperationGroup = "OnlineOperation";
        /// <summary>
        /// Used both as the operation name and as the audit-trail function name, so start and end
        /// notifications of one transfer carry the same name.
        /// </summary>
        private const string UploadOperationName = "ReadDataFromDevice";
        private const string DownloadOperationName = "WriteDataToDevice";
        private readonly DeviceModelBase _deviceModel;
        /// <summary>
        /// Fixed at construction and passed unchanged to each Start call.
        /// </summary>
        private readonly DtmOperationExecutionType _operationExecutionType;

        protected OnlineOperationBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;
        }

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// The start notification is sent before the operation is handed to Start. Uploads pass
        /// isOnlineNotification false, while downloads pass true.
        /// </summary>
        public IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation(
                UploadOperationName,
                (manualOperation, token) => ReadDataFromDevice(manualOperation, token, progress),
                callback, asyncState);

            SendStartFunctionNotification(UploadOperationName, T("UploadParameters"), false);

            _deviceModel.DtmComponent.DtmOperation.Start(OnlineOperationGroup, operation,
                                                        _operationExecutionType);

            return operation;
        }

        public virtual void CancelReadDataFromDevice(IAsyncResult asyncResult)
        {
            // The `as` result is used only after the `is` check, so a null or foreign IAsyncResult
            // raises FdtInvalidReferenceException instead of a NullReferenceException.
            var operation = asyncResult as ManualDtmOperation;

            if (!(asyncResult is ManualDtmOperation))
            {
                throw new FdtInvalidReferenceException("Invalid async result");
            }

            operation.Cancel();
        }

        public void EndReadDataFromDevice(IAsyncResult asyncResult)
        {
            // The cast below is unchecked: a foreign IAsyncResult throws InvalidCastException,
            // which the general catch reports as a failure and rethrows.
            try
            {
                ((ManualDtmOperation)asyncResult).Wait();
                // Data states change only after Wait returns without throwing, and before the
                // success notification is sent.
                ChangeDTMDataState();
                SendEndFunctionNotification(UploadOperationName, FunctionExecutionResultState.Success, T("UploadParameters"), false);
            }
            catch (FdtOperationCancelledException)
            {
                // This catch must stay ahead of the general Exception catch, or a cancellation
                // would be audited as a failure. The exception is rethrown so the caller still
                // sees the cancellation.
                SendEndFunctionNotification(UploadOperationName, FunctionExecutionResultState.Cancelled, T("UploadParameters"), false);
                throw;
            }
            catch (Exception ex)
            {

                // The exception message becomes the notification's FailureInfo. The original
                // exception still propagates unchanged.
                SendFailedEndFunctionNotification(UploadOperationName, T("UploadParameters"), ex.Message, false);
                throw;
            }
	    }

        public IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation(
                DownloadOperationName,
                (manualOperation, token) => WriteDataToDevice(manualOperation, token, progress),
                callback, asyncState);

            // Downloads are flagged as online notifications, unlike uploads.
            SendStartFunctionNotification(DownloadOperationName, T("DownloadParameters"), true);

            _deviceModel.DtmComponent.DtmOperation.Start(OnlineOperationGroup, operation,
                                                        _operationExecutionType);

            return operation;
        }

        /// <summary>
        /// Same validation as CancelReadDataFromDevice. The method is virtual, so derived classes
        /// may change how cancellation is handled.
        /// </summary>
        public virtual void CancelWriteDataToDevice(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation;

            if (!(asyncResult is ManualDtmOperation))
            {
                throw new FdtInvalidReferenceException("Invalid async result");
            }

            operation.Cancel();
        }

        public void EndWriteDataToDevice(IAsyncResult asyncResult)
        {
            try
            {
                ((ManualDtmOperation)asyncResult).Wait();
                ChangeDTMDataState();
                SendEndFunctionNotification(DownloadOperationName, FunctionExecutionResultState.Success, T("DownloadParameters"), true);
            }
            catch (FdtOperationCancelledException)
            {
                // Mirrors the upload path, with the download name, description and online flag.
                SendEndFunctionNotification(DownloadOperationName, FunctionExecutionResultState.Cancelled, T("DownloadParameters"), true);
                throw;
            }
            catch (Exception ex)
            {

                SendFailedEndFunctionNotification(DownloadOperationName, T("DownloadParameters"), ex.Message, true);
                throw;
            }
        }

        /// <summary>
        /// Status reads send no audit notifications, and the cancellation token is not passed to
        /// the ReadDeviceStatus hook.
        /// </summary>
        public IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<DeviceStatus>(
                "ReadDeviceStatus",
                (manualOperation, token) => ReadDeviceStatus(manualOperation, progress),
                callback, asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(OnlineOperationGroup, operation,
                                                        _operationExecutionType);

            return operation;
        }

        /// <summary>
        /// The cast is unchecked, so the argument must be the object returned by
        /// BeginReadDeviceStatus.
        /// </summary>
        public DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult)
        {
            var operation = (ManualDtmOperation<DeviceStatus>)asyncResult;
            return operation.GetResult();
        }

        public SupportedTransfer SupportedTransfers
        {
            // Recomputed by the derived class on every access, with nothing cached here.
            get { return GetSupportedTransfers(); }
        }

        public event DeviceStatusChangedEventHandler DeviceStatusChanged;

        public void OnDeviceStatusChanged(DeviceStatus newDeviceStatus)
        {
            // Copying to a local keeps the null check and the call on the same delegate, even if
            // the last handler unsubscribes in between.
            var eh = DeviceStatusChanged;
            if (eh != null)
            {
                // Handlers receive the device's DtmSystemTag as the sender.
                eh(_deviceModel.DtmSystemTag, newDeviceStatus);
            }
        }

        protected abstract void ReadDataFromDevice(ManualDtmOperation operation, DtmOperationCancellationToken token,
                                                   ProgressCallback progressCallback);

        protected abstract void WriteDataToDevice(ManualDtmOperation operation, DtmOperationCancellationToken token,
                                                    ProgressCallback progressCallback);

        protected abstract void ReadDeviceStatus(ManualDtmOperation<DeviceStatus> operation,
                                                 ProgressCallback progressCallback);

        protected abstract SupportedTransfer GetSupportedTransfers();

        /// <summary>
        /// Builds a token from the constant alone, with no module name.
        /// </summary>
        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        protected ResourceToken T(string token)
        {
            // GetExecutingAssembly resolves to the assembly containing this base class, not to a
            // derived class's assembly. Resources in another module need the two-argument
            // overload.
            return new ResourceToken(Assembly.GetExecutingAssembly().GetName().Name, token);
        }

        protected ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }

        private void ChangeDTMDataState()
        {
            // After any completed upload or download, the offline instance data is flagged as
            // changed and the device data as unchanged. The `as` casts with `?.` silently skip
            // models whose data does not derive from the expected base types.
            var instanceData = DeviceModel.InstanceData as InstanceDataBase;
            instanceData?.SetInstanceDataState(ModificationInDtm.OfflineDataChanged);
            var deviceData = DeviceModel.DeviceData as DeviceDataBase;
            deviceData?.SetDeviceDataState(ModificationInDevice.Unchanged);
        }

        private void SendEndFunctionNotification(string name, FunctionExecutionResultState executionResult,
            ResourceToken descriptionToken, bool isOnlineNotification)
        {
            // All three senders check audit-trail support first, so a model without it runs its
            // transfers with no notifications at all.
            if (_deviceModel.IsSupportedAuditTrail())
            {
                var endFunctionSender = new FunctionEndAuditTrailSender(name, executionResult,
                _deviceModel.DtmComponent, _deviceModel.ResourceProvider, descriptionToken, isOnlineNotification);
                endFunctionSender.SendAuditTrailNotification();
            }
        }

        /// <summary>
        /// Always reports Failure, and attaches the error text that the end sender's constructor
        /// does not take.
        /// </summary>
        private void SendFailedEndFunctionNotification(string name, ResourceToken descriptionToken, string errorMessage, bool isOnlineNotification)
        {
            if (_deviceModel.IsSupportedAuditTrail())
            {
                var endFunctionSender = new FunctionEndAuditTrailSender(name, FunctionExecutionResultState.Failure,
                _deviceModel.DtmComponent, _deviceModel.ResourceProvider, descriptionToken, isOnlineNotification)
                {
                    FailureInfo = errorMessage
                };

                endFunctionSender.SendAuditTrailNotification();
            }
        }

        /// <summary>
        /// Called only by the two Begin transfer methods, so every audited start is paired with an
        /// end sent from the matching End method.
        /// </summary>
        private void SendStartFunctionNotification(string name, ResourceToken descriptionToken, bool isOnlineNotification)
        {
            if (_deviceModel.IsSupportedAuditTrail())
            {
                var startFuntionSender = new FunctionStartAuditTrailSender(name, _deviceModel.DtmComponent,
                _deviceModel.ResourceProvider, descriptionToken, isOnlineNotification);
                startFuntionSender.SendAuditTrailNotification();
            }
        }

    }
}
