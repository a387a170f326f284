/*
 * Handles UI requests for a compare view over the device model. A comparison-result request runs
 * the model's comparison and returns its result. A sync request either writes the model's data to
 * the device or reads the device's data, depending on the requested source. Every other request
 * goes to the online base handler. Before the UI initializes, the handler forces compare mode and
 * the current UI culture onto the request.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.ParameterExposure;
    using Messages;
    using System.Threading;
    using DtmUiMessages = SydaRio.DtmManager.DtmUiMessages;
    using Gui = SydaRio.DtmManager.Gui;

    /// <summary>
    /// The user interface message handler for the online operations in a user interface container.
    /// </summary>
    public class CompareUiMessageHandler : OnlineUiMessageHandlerBase
    {
        readonly DeviceModelBase _deviceModel;

        public CompareUiMessageHandler(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Processes the given request message.
        /// </summary>
        /// <param name="request">The request message to process.</param>
        /// <param name="progressCallback">A progress callback which may be updated regarding progress.</param>
        /// <returns>A response message belonging to the given request.</returns>
        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is GetDeviceDataComparisonResultRequest)
            {
                // Begin and End are called back to back with no callback or state, so End blocks
                // until the comparison completes and the response carries its result.
                return new GetDeviceDataComparisonResultResponse(_deviceModel.Comparison.EndDeviceDataCompare(_deviceModel.Comparison.BeginDeviceDataCompare(null, null, null)));
            }
            if (request is SyncDtmAndDeviceDataRequest)
            {
                // Device writes the model's data to the device, and DeviceDataInterface reads the
                // device's data into the model. Any other source does nothing, yet still receives
                // a SyncDtmAndDeviceDataResponse.
                switch (((SyncDtmAndDeviceDataRequest)request).DataSource)
                {
                    case DataSource.Device:
                        {
                            _deviceModel.OnlineOperations.EndWriteDataToDevice(_deviceModel.OnlineOperations.BeginWriteDataToDevice(null, null, null));
                            break;
                        }
                    case DataSource.DeviceDataInterface:
                        {
                            _deviceModel.OnlineOperations.EndReadDataFromDevice(_deviceModel.OnlineOperations.BeginReadDataFromDevice(null, null, null));
                            break;
                        }
                }
                return new SyncDtmAndDeviceDataResponse();
            }
            return base.ProcessRequest(request, progressCallback);
        }

        protected override DtmResponseMessage HandleInitializeDtmUiRequest(DtmUiMessages.InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // Overwrites whatever mode the caller set, so the UI always opens in compare mode.
            initializeDtmUiRequest.OperationMode = Gui.OperationMode.Compare;
            // need to set the used culture
            initializeDtmUiRequest.CultureName = Thread.CurrentThread.CurrentUICulture.Name;
            return base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);
        }
    }
}
