/*
 * Switches a device localization function on or off by writing one register over a short-lived
 * Modbus connection. It writes a fixed code to enable and zero to disable. The last state written
 * successfully is kept in a field, so requests for that state send nothing. Failures reach the UI
 * as a negative GeneralResponse carrying the message. Unregister switches localization off in the
 * background and logs any error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Fdt;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.TapApm;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    internal class LocalizeDeviceUiMessageHandler : IUiMessageHandler
    {
        #region Fields

        /// <summary>
        /// Register value written to enable; zero is written to disable.
        /// </summary>
        private const ushort LocalizationMagicWord = 0x7AB8;
        private const ushort LocalizationRegister = 32830;
        private readonly IInternalModbusCommunication _communication;
        private readonly IDtmLogger _logger;
        /// <summary>
        /// Starts false, so a first request to disable sends nothing. It changes only after a
        /// successful write.
        /// </summary>
        private bool _localizationState;

        #endregion Fields

        #region Ctor

        public LocalizeDeviceUiMessageHandler(IInternalModbusCommunication communication, IDtmLogger logger)
        {
            _communication = communication;
            _logger = logger;
        }

        #endregion Ctor

        #region Implementation of IUiMessageHandler
        public async Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage request, CancellationToken cancellationToken)
        {
            // Other message types throw instead of producing a failure response.
            if (!(request is LocalizationRequest localizationRequest))
            {
                throw new ArgumentException(string.Format("Can't handle message of type '{0}'.", request.GetType().FullName), nameof(request));
            }

            try
            {
                await UpdateLocalizationAsync(localizationRequest.Enable, cancellationToken).ConfigureAwait(false);
                return new GeneralResponse(true, null);
            }
            catch (Exception e)
            {
                // Any exception, cancellation included, becomes a false response with its message,
                // so callers see no exception.
                return new GeneralResponse(false, e.Message);
            }
        }

        public void Unregister()
        {
            // Runs on the thread pool so Unregister returns at once. CancellationToken.None stops
            // the switch-off from being cancelled, and it sends nothing if localization is already
            // off.
            Task.Run(async () =>
            {
                try
                {
                    await UpdateLocalizationAsync(false, CancellationToken.None).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    _logger.LogError(this, e, "Error occured while closing localization dialog.");
                }
            }).FireAndForget(_logger);
        }
        #endregion Implementation of IUiMessageHandler

        #region Methods

        private async Task UpdateLocalizationAsync(bool requestedState, CancellationToken cancellationToken)
        {
            if (requestedState == _localizationState)
            {
                return;
            }

            // true writes LocalizationMagicWord and false writes 0.
            ushort localizationCode = requestedState ? LocalizationMagicWord : (ushort)0;
            // A one-element array writes the single register with the write-multiple-registers
            // function.
            var request = new ModbusWriteMultipleRegistersRequest(LocalizationRegister, new[] { localizationCode });

            using (IConnectionHandle<ModbusTransactionRequest, ModbusTransactionResponse> connectionHandle = await _communication.OpenShortTimeConnectionAsync(cancellationToken, "Localize Function").ConfigureAwait(false))
            {
                ModbusTransactionResponse response = await connectionHandle.CommunicationRequestAsync(request, cancellationToken).ConfigureAwait(false);
                // The reply must be of the write-multiple-registers type with no error
                // information. Otherwise the method throws and the stored state stays unchanged.
                if (!(response is ModbusWriteMultipleRegistersResponse) || response.ErrorInformation != null)
                {
                    throw new FdtCommunicationErrorException(BusinessLogicResources.LocalizeDeviceUi_CommunicationError);
                }
            }

            _localizationState = requestedState;
        }

        #endregion Methods
    }
}
