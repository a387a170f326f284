namespace Telsarel.CBX200.Dtm.Communication
{
    using System;
    using SydaRio.DtmManager.FdtIntegration;
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

    /// <summary>
    /// The class containing the hardware information.
    /// </summary>
    public class HardwareInformation : HardwareInformationBase
    {
        #region Fields

        /// <summary>
        /// The device model.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareInformation"/> class.
        /// </summary>
        /// <param name="deviceModel">If the device is in online mode, the model device port is passed.</param>
        public HardwareInformation(DeviceModelBase deviceModel)
            : base(deviceModel.DtmComponent.DtmOperation, DtmOperationExecutionType.Synchronous)
        {
            // Only the device model is kept; the base gets its operation service and synchronous
            // execution.
            this._deviceModel = deviceModel;
        }

        /// <summary>
        /// Reads identification data from device specified by hardware (i.e. Communication Interface(s), connected external Field Device, ...). No defaults are returned for missing Field
        /// Device identification information.
        /// This method cannot be obtained in Offline Mode.
        /// </summary>
        /// <param name="operation">
        /// The ManualDtmOperation object that must invoke SetResult on successful completion, SetException on failure, or SetCancelled if the operation has been cancelled.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellationToken.
        /// </param>
        /// <param name="protocolId">
        /// Identifies which protocol will be used. The identifier is a GUID and registered in a standardization board.
        /// </param>
        /// <param name="progress">
        /// The ProgressCallback delegate to be called to notify client of progressing when resources are being read.
        /// May be Null or a ProgressCallback delegate if the client is not interested in getting notified.
        /// </param>
        protected override void HardwareScan(ManualDtmOperation<DeviceScanInfo> operation, DtmOperationCancellationToken cancellationToken, Guid protocolId, ProgressCallback progress)
        {
            // Hardware scan is not supported: every call completes the operation with
            // NotImplementedException instead of throwing, so the caller sees the failure through
            // the operation.
            operation.SetException(new NotImplementedException());
        }
    }
}
