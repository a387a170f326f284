/*
 * Handles messages from an online device user interface, using a device connection that is opened
 * in the background when the handler is created. ProcessMessageAsync waits for that connect
 * attempt to finish and handles lock requests and the init request itself. It passes every other
 * message to an inner DTM Manager online handler, which writes edited parameters to the device
 * through WriteParametersToDeviceAsync. A failed connect closes the UI and makes every later
 * message fail. Unregister waits for the connect attempt, then releases the cyclic-update
 * registration, any device lock, the inner handler and the connection.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;
using Cynorix.Dtm;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Nito.AsyncEx;
using Telsarel.Dtm.Common.TapApm;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Communication;
using System.Globalization;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class CommonOnlineUiMessageHandler<TRequest, TResponse> : IUiMessageHandler
        where TRequest : TransactionRequest
        where TResponse : TransactionResponse
    {
        private readonly Guid _invokeId;
        private readonly Cynorix.Dtm.CommonComponent.Contract.IFunctionController _functionController;
        private readonly IEventAggregator _eventAggregator;
        private readonly DtmManagerOnlineUiMessageHandler _dtmManagerOnlineUiMessageHandler;
        private readonly IIdentificationDataService _identificationDataService;
        private readonly IWorkingCopy _workingCopy;
        private readonly IDtmLogger _logger;
        private readonly ILockingService<TRequest, TResponse> _lockingService;
        private readonly IInternalCommunicationAsync<TRequest, TResponse> _internalCommunication;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly Func<CommunicationState> _communicationStateGetter;
        private readonly IFrameUiAsync _frameUi;

        /// <summary>
        /// Null until OpenConnectionAsync succeeds, and it stays null if the connect fails;
        /// ProcessMessageAsync relies on that to reject messages.
        /// </summary>
        private IConnectionHandle<TRequest, TResponse> _connectionHandle;
        /// <summary>
        /// Set by a successful lock request and cleared by ReleasePotentialLock.
        /// </summary>
        private IDisposable _lockHandle;
        /// <summary>
        /// Set once the connect attempt has ended, whether it succeeded or failed, so waiters are
        /// not left blocked.
        /// </summary>
        private readonly AsyncManualResetEvent _connectedEvent = new AsyncManualResetEvent();
        private readonly IDisposable _updateRegistrationHandle;

        public CommonOnlineUiMessageHandler(Guid invokeId, Cynorix.Dtm.CommonComponent.Contract.IFunctionController functionController, IEventAggregator eventAggregator, IIdentificationDataService identificationDataService,
            IWorkingCopy workingCopy, IDtmLogger logger, IResourceProvider resourceProvider, IInternalCommunicationAsync<TRequest, TResponse> internalCommunication,
            IDeviceCommunicationAsync deviceCommunication, Func<CommunicationState> communicationStateGetter, IFrameUiAsync frameUi, ILockingService<TRequest,TResponse> lockingService,
            ICyclicUpdatesController cyclicUpdatesController, Func<IResourceProvider, CultureInfo, UiMapper> uiMapperFactory = null)
        {
            // Without a factory, the inner handler is built through its overload that takes none.
            if (uiMapperFactory == null)
            {
                _dtmManagerOnlineUiMessageHandler = new DtmManagerOnlineUiMessageHandler(workingCopy, resourceProvider, WriteParametersToDeviceAsync);
            }
            else
            {
                _dtmManagerOnlineUiMessageHandler = new DtmManagerOnlineUiMessageHandler(workingCopy, resourceProvider, WriteParametersToDeviceAsync, uiMapperFactory);
            }

            _invokeId = invokeId;
            _functionController = functionController;
            _eventAggregator = eventAggregator;
            _identificationDataService = identificationDataService;
            _workingCopy = workingCopy;
            _logger = logger;
            _internalCommunication = internalCommunication;
            _deviceCommunication = deviceCommunication;
            _communicationStateGetter = communicationStateGetter;
            _frameUi = frameUi;

            _lockingService = lockingService;
            // Lock state changes are forwarded to the UI as events; Unregister removes this
            // subscription.
            _lockingService.DeviceLockStateChanged += HandleDeviceLockStateChanged;

            // The registration is held for the handler's lifetime and disposed in Unregister.
            _updateRegistrationHandle = cyclicUpdatesController.RegisterForUpdates();

            // Not awaited, so the constructor returns at once; callers synchronize through
            // _connectedEvent.
            StartConnectAsync().FireAndForget();
        }

        private void HandleDeviceLockStateChanged(object sender, DeviceLockStateChangedEventArgs e)
        {
            _functionController.SendUiFunctionEvent(new LockStateChangedEventMessage(e.NewDeviceLockState));
        }

        private async Task StartConnectAsync()
        {
            try
            {
                // StopCommunicationCallback is handed over so that a stop of the communication
                // closes this UI.
                _connectionHandle = await _internalCommunication.OpenConnectionAsync(StopCommunicationCallback, null, CancellationToken.None, "Common Online UI Message Handler")
                    .ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                _logger.LogError(this, exception, "Failed to connect.");

                // The UI is closed on a separate task that is not awaited; a failure there is only
                // logged.
                Task.Run(async () =>
                {
                    try
                    {
                        await _frameUi.CloseDtmUiAsync(new InvokeId(_invokeId)).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(this, ex, "Closing the Online user interface failed.");
                    }
                }).FireAndForget(_logger);
            }
            finally
            {
                _connectedEvent.Set();
            }
        }

        public async Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            // Holds every message until the background connect has finished.
            await _connectedEvent.WaitAsync().ConfigureAwait(false);

            if (_connectionHandle == null)
            {
                throw new FdtInvalidStateException("The connection to the device could not be established.");
            }

            if (requestMessage is LockDataRequestMessage lockDataRequestMessage)
            {
                // Lock and init requests are handled here; any other request goes to the inner
                // handler.
                return await ProcessLockDataRequestAsync(lockDataRequestMessage, cancellationToken);
            }

            if (requestMessage is InitOnlineUiRequest initOnlineUiRequest)
            {
                return await HandleInitOnlineUiRequestAsync(initOnlineUiRequest);
            }

            var dtmManagerResponse = await _dtmManagerOnlineUiMessageHandler.ProcessMessageAsync(requestMessage, cancellationToken).ConfigureAwait(false);

            return dtmManagerResponse;
        }

        private async Task<DtmResponseMessage> HandleInitOnlineUiRequestAsync(InitOnlineUiRequest initOnlineUiRequest)
        {
            try
            {
                // Refreshes only the parameters the UI asked for and reports them as online
                // changes.
                var updatedParameters = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(_connectionHandle, initOnlineUiRequest.RequiredParameters)
                    .ConfigureAwait(false);
                _eventAggregator.OnParameterChanged(updatedParameters, DataSource.Online, false, true, true);
            }
            catch
            {
                // A refresh failure is logged at verbose level and swallowed, so the UI still gets
                // a response.
                _logger.LogVerbose(this, "Initial refresh of parameters for online user interface failed.");
            }

            // The response carries the current communication and lock states even when the refresh
            // failed.
            return new InitOnlineUiResponse(_internalCommunication.CommunicationState, _lockingService.DeviceLockState);
        }

        public void Unregister()
        {
            _lockingService.DeviceLockStateChanged -= HandleDeviceLockStateChanged;
            // This synchronous wait keeps the disposal below from racing the background connect,
            // and once it returns _connectionHandle no longer changes.
            _connectedEvent.Wait();
            _updateRegistrationHandle.Dispose();
            // The device lock is released before the connection handle is disposed.
            ReleasePotentialLock();
            _dtmManagerOnlineUiMessageHandler.Unregister();
            // Null-conditional because the connection may never have opened.
            _connectionHandle?.Dispose();
        }

        private async Task WriteParametersToDeviceAsync(IEnumerable<string> arg)
        {
            // Callback for the inner handler: writes the given parameters and raises a change
            // event with the items the device reports as altered.
            var alteredItems = await _deviceCommunication.WriteParametersToDeviceAsync(_connectionHandle, arg).ConfigureAwait(false);
            _eventAggregator.OnParameterChanged(alteredItems, DataSource.Online, false, true, false);
        }

        private Task StopCommunicationCallback()
        {
            return _frameUi.CloseDtmUiAsync(new InvokeId(_invokeId));
        }

        private async Task<DtmResponseMessage> ProcessLockDataRequestAsync(LockDataRequestMessage lockDataRequestMessage, CancellationToken cancellationToken)
        {
            if (lockDataRequestMessage.LockData)
            {
                // The empty callback means nothing extra runs when the lock ends; a result without
                // a value is turned into an ErrorResponse carrying its description.
                var lockResult = await _lockingService.LockDeviceAsync(_connectionHandle, () => { }, cancellationToken).ConfigureAwait(false);
                if (!lockResult.ContainsValue)
                {
                    return new ErrorResponse(lockResult.ErrorDescription);
                }

                _lockHandle = lockResult.Value;
            }
            else
            {
                // An unlock request with no lock held does nothing.
                ReleasePotentialLock();
            }

            return new LockDataResponseMessage();
        }

        private void ReleasePotentialLock()
        {
            // The null check makes repeated releases, such as an unlock followed by Unregister, do
            // nothing.
            if (_lockHandle != null)
            {
                _lockHandle.Dispose();
                _lockHandle = null;
            }
        }
    }
}
