/*
 * Handles UI messages for a calibration screen that talks to the device directly with private
 * Modbus requests. Initialising the UI pauses cyclic updates, opens a connection and switches the
 * device into user calibration mode. Each device-specific function request then sends its payload
 * on that connection, first reconnecting and re-enabling the mode if an earlier failure closed it.
 * _connection and _initialised carry this state between calls, Unregister resumes cyclic updates
 * and closes the connection, and all other request types go to the base handler.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.ParameterExposure;
using System;
using System.Windows;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using DeviceModelBase = SydaRio.DtmManager.FdtIntegration.DeviceModelBase;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Handles request from Webbrowser
    /// Sends Messages to the UI (see IDtmUiFrameConnector)
    /// Can open connection during communication process and close it after process is finished (e.g. CALIBRATION, TOUCH SCREEN UI ONLY)
    /// </summary>
    public class Act20pPriveLorCalibrationUiMessageHandler : OnlineUiMessageHandlerBase
    {
        /// <summary>
        /// Held as the interface but cast to Act20pPriveLorDeviceCommunication when switching device
        /// mode, so a different registration would fail at that cast.
        /// </summary>
        private readonly IDeviceCommunication _deviceCommunication;
        /// <summary>
        /// This is the FdtIntegration DeviceModelBase, which supplies CommunicationProvider for
        /// every connection and request here.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;
        /// <summary>
        /// True once a connection is open and calibration mode is enabled; cleared when a failure
        /// closes the connection.
        /// </summary>
        private bool _initialised;
        /// <summary>
        /// Guid.Empty means no connection has been opened; Unregister sets it back to this value
        /// after closing.
        /// </summary>
        private Guid _connection;
        private readonly ICyclicUpdatesController _cyclicUpdatesController;

        public Act20pPriveLorCalibrationUiMessageHandler(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication, IIdentificationDataService identificationDataService, ICyclicUpdatesController cyclicUpdatesController) : base(deviceModel)
        {
            _deviceCommunication = deviceCommunication;
            _cyclicUpdatesController = cyclicUpdatesController;
            _deviceModel = deviceModel;
            _initialised = false;
            _connection = Guid.Empty;
        }

        /// <summary>
        /// Receiving a new request from UI and route to the right handler process depending on the type of request.
        /// </summary>
        /// <param name="request">Request from upper layer</param>
        /// <param name="progressCallback">An optional progress response for longtiming requests</param>
        /// <returns></returns>
        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            // Device-specific function requests are handled by this class; every other request
            // type goes to the base.
            if (request is Act20pPriveLorSpecificFunctionRequest)
            {
                var priveLorSpecificRequest = request as Act20pPriveLorSpecificFunctionRequest;
                return HandlePriveLorSpecificFunctionRequest(priveLorSpecificRequest, progressCallback);
            }
            return base.ProcessRequest(request, progressCallback);
        }

        /// <summary>
        /// Creates InitializeDtmUiResponse
        /// </summary>
        /// <param name="initializeDtmUiRequest"></param>
        /// <returns></returns>
        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // The same response is returned whether setup succeeds or fails; a failure shows only
            // as _initialised staying false.
            DtmResponseMessage dtmResponseMessage = new InitializeDtmUiResponse();
            try
            {
                base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);
                // Cyclic updates are paused before the dedicated connection is opened, and they
                // stay paused until Unregister, even when setup fails.
                _cyclicUpdatesController.PauseUpdates();
                _connection = _deviceModel.CommunicationProvider.EndGetConnection(_deviceModel.CommunicationProvider.BeginGetConnection(null, null));
                ((Act20pPriveLorDeviceCommunication)_deviceCommunication).ConfigurePriveLorDeviceMode(Definitions.Act20pPriveLorSpecificSubFunctions.EnableUserCalibrationMode, true);
                _initialised = true;
            }
            catch(Exception)
            {
                // A close happens only if a connection was actually obtained before the failure.
                if(_connection != Guid.Empty)
                {
                    _deviceModel.CommunicationProvider.EndCloseConnection(_deviceModel.CommunicationProvider.BeginCloseConnection(_connection, null));
                    _initialised = false;
                }
            }
            return dtmResponseMessage;
        }

        private DtmResponseMessage HandlePriveLorSpecificFunctionRequest(Act20pPriveLorSpecificFunctionRequest uiFunctionRequest, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            // Progress moves from 10 to 50 to 100 percent; the last step carries the success text,
            // and on failure it keeps the in-progress text.
            ProgressInfo<FdtList<DtmResponseMessage>> progressInfo = new ProgressInfo<FdtList<DtmResponseMessage>>()
            {
                Message = CalibrationUiText.CalibrationProgress,
                PercentComplete = 10
            };
            if(progressCallback != null)
                progressCallback(progressInfo, null);
            try
            {
                // Reconnects when initialisation failed or an earlier request error closed the
                // connection.
                if (!_initialised)
                {
                    _connection = _deviceModel.CommunicationProvider.EndGetConnection(_deviceModel.CommunicationProvider.BeginGetConnection(null, null));
                    ((Act20pPriveLorDeviceCommunication)_deviceCommunication).ConfigurePriveLorDeviceMode(Definitions.Act20pPriveLorSpecificSubFunctions.EnableUserCalibrationMode, true);
                    _initialised = true;
                }
                progressInfo.PercentComplete = 50;
                if (progressCallback != null)
                    progressCallback(progressInfo, null);
                var requests = new FdtList<TransactionRequest>();
                // The UI supplies the raw private payload, which is sent unchanged as the only
                // request in the batch.
                var request = new ModbusPrivateRequest(uiFunctionRequest.Data);
                requests.Add(request);
                IAsyncResult result = _deviceModel.CommunicationProvider.BeginCommunicationRequest(requests, _connection, null, null, null);
                var responses = _deviceModel.CommunicationProvider.EndCommunicationRequest(result);

                // Only the first response is checked; any value other than 5 at index 4 counts as
                // a failure.
                if (((ModbusPrivateResponse) responses[0]).PrivateResponse[4] != 5)
                    throw new Exception("Device returned error");
                progressInfo.PercentComplete = 100;
                progressInfo.Message = CalibrationUiText.CalibrationSuccessMessage;
                if (progressCallback != null)
                    progressCallback(progressInfo, null);
                return new Act20pPriveLorSpecificFunctionResponse();
            }
            catch(Exception ex)
            {
                // Any error closes the connection and clears _initialised, so the next request
                // starts again with a new connection and mode switch.
                if (_connection != Guid.Empty)
                { 
                    _deviceModel.CommunicationProvider.EndCloseConnection(_deviceModel.CommunicationProvider.BeginCloseConnection(_connection, null));
                    _initialised = false;
                }
                progressInfo.PercentComplete = 100;
                if (progressCallback != null)
                    progressCallback(progressInfo, null);
                // Errors are returned to the UI as an ErrorResponse carrying the exception text
                // instead of being thrown.
                return new ErrorResponse(ex.Message);
            }
        }

        /// <summary>
        /// Unregister and resumes communication when communication process is finished (CALIBRATION, TOUCH SCREEN UI ONLY)
        /// </summary>
        public override void Unregister()
        {
            // Updates resume first; the close that follows is skipped when no connection was
            // opened.
            _cyclicUpdatesController.ResumeUpdates();
            if (_connection != Guid.Empty)
            {
                _deviceModel.CommunicationProvider.EndCloseConnection(_deviceModel.CommunicationProvider.BeginCloseConnection(_connection, null));
                _connection = Guid.Empty;
            }
            // base.Unregister runs last, after this handler has released its own connection.
            base.Unregister();
        }
    }
}
