/*
 * Handles function requests from the calibration and simulation pages. The first request pauses
 * cyclic updates. Each request opens a connection, sends its data as a single Modbus private
 * request and closes the connection again. The pause lasts until the handler is unregistered,
 * which resumes the updates. Other requests go to the base handler.
 */
using System;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Fdt;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using DeviceModelBase = SydaRio.DtmManager.FdtIntegration.DeviceModelBase;
using Telsarel.Dtm.TorteVo.Shared.Messages;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Sends the device's own function requests (function 70: calibration, forced alarms) of the
    /// calibration and simulation pages. The cyclic updates pause while the page is open.
    /// </summary>
    public class TorteVoSpecificFunctionUiMessageHandler : OnlineUiMessageHandlerBase
    {
        private readonly ICyclicUpdatesController _cyclicUpdatesController;
        /// <summary>
        /// True from the first Send until Unregister, so pause and resume are each called once per
        /// pause.
        /// </summary>
        private bool _paused;

        public TorteVoSpecificFunctionUiMessageHandler(DeviceModelBase deviceModel, ICyclicUpdatesController cyclicUpdatesController)
            : base(deviceModel)
        {
            _cyclicUpdatesController = cyclicUpdatesController;
        }

        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            var specificFunctionRequest = request as TorteVoSpecificFunctionRequest;
            return specificFunctionRequest == null ? base.ProcessRequest(request, progressCallback) : Send(specificFunctionRequest);
        }

        public override void Unregister()
        {
            // Resume only what this handler paused; a page that never sent a request leaves the
            // controller untouched.
            if (_paused)
            {
                _cyclicUpdatesController.ResumeUpdates();
                _paused = false;
            }
            base.Unregister();
        }

        private DtmResponseMessage Send(TorteVoSpecificFunctionRequest request)
        {
            if (!_paused)
            {
                _cyclicUpdatesController.PauseUpdates();
                _paused = true;
            }

            var provider = DeviceModel.CommunicationProvider;
            Guid connection = Guid.Empty;
            try
            {
                connection = provider.EndGetConnection(provider.BeginGetConnection(null, null));
                var requests = new FdtList<TransactionRequest> { new ModbusPrivateRequest(request.Data) };
                var responses = provider.EndCommunicationRequest(provider.BeginCommunicationRequest(requests, connection, null, null, null));
                // Only a private response counts as success; a response of any other type is
                // reported as a refusal.
                if (!(responses[0] is ModbusPrivateResponse))
                {
                    return new ErrorResponse("The device refused the function.");
                }
                return new TorteVoSpecificFunctionResponse();
            }
            catch (Exception exception)
            {
                return new ErrorResponse(exception.Message);
            }
            finally
            {
                // The connection is closed whether the send succeeded, was refused or threw, while
                // the updates stay paused.
                if (connection != Guid.Empty)
                {
                    provider.EndCloseConnection(provider.BeginCloseConnection(connection, null));
                }
            }
        }
    }
}
