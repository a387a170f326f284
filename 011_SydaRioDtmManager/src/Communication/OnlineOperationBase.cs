using System;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using SydaRio.DtmManager.FdtIntegration;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.Communication
{
    /// <summary>
    /// Implements the online operation base class.
    /// </summary>
    public abstract class OnlineOperationBase : IOnlineOperation
    {
        /// <summary>
        /// All online operations share one group name when started on the DTM operation service.
        /// </summary>
        private const string OnlineOperationGroup = "OnlineOperation";
        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineOperationBase"/> class.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        /// <param name="operationExecutionType">Type of the operation execution.</param>
        protected OnlineOperationBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;
        }

        #region IOnlineOperation Members

        /// <summary>
        /// Inquires the supported transferes.
        /// </summary>
        public SupportedTransfer SupportedTransfers
        {
            get { return this.GetSupportedTransfers(); }
        }

        /// <summary>
        /// Gets the device model.
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        public event DeviceStatusChangedEventHandler DeviceStatusChanged;

        /// <summary>
        /// Reads the data from device.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>The asnc result.</returns>
        public IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The returned operation is the IAsyncResult; Cancel and End cast it back, so only
            // values returned by the matching Begin method may be passed to them.
            var operation = new ManualDtmOperation(
                "ReadFromDevice",
                (o, ct) =>
                    {
                        this.ReadDataFromDevice(o, ct, progress);
                    },
                callback,
                asyncState);

            // Started before being returned, so the callback can fire before the caller holds the
            // result.
            _deviceModel.DtmComponent.DtmOperation.Start(OnlineOperationGroup, operation, _operationExecutionType);

            return operation;
        }

        /// <summary>
        /// Cancels the read data from device.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void CancelReadDataFromDevice(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Cancel();
        }

        /// <summary>
        /// Ends the read data from device.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void EndReadDataFromDevice(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Wait();
        }

        /// <summary>
        /// Writes the data to device.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>The async result.</returns>
        public IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation(
                "WriteToDevice",
                (o, ct) =>
                    {
                        this.WriteDataToDevice(o, ct, progress);
                    },
                callback,
                asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(OnlineOperationGroup, operation, _operationExecutionType);
            return operation;
        }

        /// <summary>
        /// Cancels the write data to device.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void CancelWriteDataToDevice(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Cancel();
        }

        /// <summary>
        /// Ends the write data to device.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void EndWriteDataToDevice(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Wait();
        }

        /// <summary>
        /// Begins the read device status.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>The async result.</returns>
        public IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The delegate's return value becomes the operation result that EndReadDeviceStatus
            // reads through GetResult.
            var operation = new ManualDtmOperation<DeviceStatus>(
                        "ReadDeviceStatus",
                        (o, ct) => this.ReadDeviceStatus(o, progress),
                        callback,
                        asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(OnlineOperationGroup, operation, _operationExecutionType);
            return operation;
        }

        /// <summary>
        /// Ends the read device status.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns>The device status.</returns>
        public DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult)
        {
            return ((ManualDtmOperation<DeviceStatus>)asyncResult).GetResult();
        }

        /// <summary>
        /// Called when device status changed.
        /// </summary>
        /// <param name="newDeviceStatus">New device status.</param>
        public void OnDeviceStatusChanged(DeviceStatus newDeviceStatus)
        {
            // Copies the delegate so an unsubscribe on another thread cannot null it before the
            // call.
            var handler = DeviceStatusChanged;
            if (handler != null)
            {
                handler(_deviceModel.DtmSystemTag, newDeviceStatus);
            }
        }

        #endregion

        /// <summary>
        /// Reads the data from device.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="token">The token.</param>
        /// <param name="progressCallback">The progress callback.</param>
        protected abstract void ReadDataFromDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progressCallback);

        /// <summary>
        /// Writes the data to device.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="token">The token.</param>
        /// <param name="progressCallback">The progress callback.</param>
        protected abstract void WriteDataToDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progressCallback);

        /// <summary>
        /// Reads the device status.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="progressCallback">The progress callback.</param>
        protected abstract void ReadDeviceStatus(ManualDtmOperation<DeviceStatus> operation, ProgressCallback progressCallback);

        /// <summary>
        /// Evaluated on every read of SupportedTransfers; nothing is cached.
        /// </summary>
        protected abstract SupportedTransfer GetSupportedTransfers();
    }
}
