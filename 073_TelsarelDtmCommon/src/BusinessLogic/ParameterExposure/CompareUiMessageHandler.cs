namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using System.Collections.Generic;
    using System.Threading;

    using Fdt;
    using Cynorix.Dtm;

    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.ParameterExposure;
    using SydaRio.DtmManager.Partner.Compare;
    using SydaRio.DtmManager.Transactions;

    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using Telsarel.Dtm.Common.BusinessLogic.Messages;

    /// <summary>
    /// The Compare Ui message handler.
    /// </summary>
    public class CompareUiMessageHandler : OnlineUiMessageHandlerBase
    {
        private readonly DeviceModelBase _deviceModel;
        private readonly IDeviceCommunication _deviceCommunication;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompareUiMessageHandler" /> class.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        /// <param name="deviceCommunication">The device communication object.</param>
        public CompareUiMessageHandler(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication)
            : base(deviceModel)
        {
            this._deviceModel = deviceModel;
            this._deviceCommunication = deviceCommunication;
        }

        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <returns>The created response message.</returns>
        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is GetDeviceDataComparisonResultRequest)
            {
                // Begin and End are called back to back, so this blocks until the comparison
                // finishes.
                return new GetDeviceDataComparisonResultResponse(this._deviceModel.Comparison.EndDeviceDataCompare(this._deviceModel.Comparison.BeginDeviceDataCompare(null, null, null)));
            }

            if (request is SyncDtmAndDeviceDataRequest syncDtmAndDeviceDataRequest)
            {
                // Dtm pushes the software data to the device; Device pulls device data into the
                // software. Any other source does nothing but still gets a response.
                switch (syncDtmAndDeviceDataRequest.DataSource)
                {
                    case DataSource.Dtm:
                        // Blocks on the write; no callback or state is passed.
                        this._deviceModel.OnlineOperations.EndWriteDataToDevice(this._deviceModel.OnlineOperations.BeginWriteDataToDevice(null, null, null));
                        break;
                    case DataSource.Device:
                        this._deviceModel.OnlineOperations.EndReadDataFromDevice(this._deviceModel.OnlineOperations.BeginReadDataFromDevice(null, null, null));
                        break;
                }

                // The response is sent whether or not a branch ran.
                return new SyncDtmAndDeviceDataResponse();
            }

            // Requests not handled above fall back to the base handler.
            return base.ProcessRequest(request, progressCallback);
        }

        /// <summary>
        /// Writes the specified parameters and functions to the device.
        /// </summary>
        /// <param name="parameterIds">The parameter Ids.</param>
        /// <param name="onlineWorkingCopy">The online working copy.</param>
        protected override void WriteParametersToDevice(IEnumerable<string> parameterIds, SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy.IWorkingCopy onlineWorkingCopy)
        {
            this._deviceCommunication.WriteParametersToDevice(parameterIds, onlineWorkingCopy);
        }

        /// <summary>
        /// Handles the initialize DTM UI request.
        /// </summary>
        /// <param name="initializeDtmUiRequest">The initialize DTM user interface request.</param>
        /// <returns>The created response message.</returns>
        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // Forces the UI into compare mode regardless of what the request asked for.
            initializeDtmUiRequest.OperationMode = SydaRio.DtmManager.Gui.OperationMode.DataCompare;
            // Uses the UI culture of the handling thread for the user interface.
            initializeDtmUiRequest.CultureName = Thread.CurrentThread.CurrentUICulture.Name;

            return base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);
        }
    }
}
