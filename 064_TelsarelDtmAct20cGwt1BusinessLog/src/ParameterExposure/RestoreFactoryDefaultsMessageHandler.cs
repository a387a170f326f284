/*
 * Restores the device's factory defaults when the UI asks for it. ProcessMessageAsync accepts only
 * RestoreFactoryDefaultsRequest. The worker opens a short-time Modbus connection, locks the device
 * over it, runs the restore through GwtDeviceCommunication with the request's options, and
 * publishes the returned parameter ids as online changes. Failures come back as a
 * RestoreFactoryDefaultsResponse with ErrorDescription set rather than as an exception, except
 * failures while opening the connection. Nothing is kept between calls, so Unregister has nothing
 * to release.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Restores factory defaults
    /// </summary>
    /// <seealso cref="Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IUiMessageHandler" />
    internal class RestoreFactoryDefaultsMessageHandler : IUiMessageHandler
    {
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Hands out the device lock; the restore runs only while a lock from it is held.
        /// </summary>
        private readonly ILockingService<Cynorix.Communication.Modbus.ModbusTransactionRequest, Cynorix.Communication.Modbus.ModbusTransactionResponse> _lockingService;
        private readonly IInternalModbusCommunication _internalModbusCommunication;

        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreFactoryDefaultsMessageHandler" /> class.
        /// </summary>
        public RestoreFactoryDefaultsMessageHandler(
            IDeviceCommunicationAsync deviceCommunication,
            IEventAggregator eventAggregator,
            ILockingService<Cynorix.Communication.Modbus.ModbusTransactionRequest, Cynorix.Communication.Modbus.ModbusTransactionResponse> lockingService,
            IInternalModbusCommunication internalModbusCommunication)
        {
            _deviceCommunication = deviceCommunication;
            _eventAggregator = eventAggregator;
            _lockingService = lockingService;
            _internalModbusCommunication = internalModbusCommunication;
        }

        /// <summary>
        /// Processes the message asynchronous.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The response message</returns>
        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            // The as-cast yields null for any other request type, which routes that request to the
            // faulted task below.
            Telsarel.Dtm.Act20cGwt1.Shared.Messages.RestoreFactoryDefaultsRequest request = requestMessage as Telsarel.Dtm.Act20cGwt1.Shared.Messages.RestoreFactoryDefaultsRequest;
            if (request != null)
            {
                return ProcessRestoreFactoryDefaultsRequestAsync(request, cancellationToken);
            }

            // Unsupported messages are reported through a faulted task rather than a synchronous
            // throw, so callers see the error when they await.
            return Task.FromException<DtmResponseMessage>(new System.NotImplementedException());
        }

        /// <summary>
        /// Cleans up this instance.
        /// Is called when the dtm is closed.
        /// </summary>
        public void Unregister()
        {
        }

        private async Task<DtmResponseMessage> ProcessRestoreFactoryDefaultsRequestAsync(RestoreFactoryDefaultsRequest request, CancellationToken cancellationToken)
        {
            // The connection is opened outside the try, so an exception while opening propagates
            // to the caller. Once it is open, the using block disposes it on every return path,
            // including the error responses.
            using (IConnectionHandle<Cynorix.Communication.Modbus.ModbusTransactionRequest, Cynorix.Communication.Modbus.ModbusTransactionResponse> connectionHandle = await _internalModbusCommunication.OpenShortTimeConnectionAsync(cancellationToken, "Restore Factory Defaults").ConfigureAwait(false))
            {
                try
                {
                    // Locking needs the open connection handle; if the lock cannot be obtained,
                    // the restore is not attempted.
                    Result<IDisposable> lockDeviceResult = await _lockingService.LockDeviceAsync(connectionHandle, null, cancellationToken).ConfigureAwait(false);
                    if (!lockDeviceResult.ContainsValue)
                    {
                        // A lock failure returns the device-lock message and sends no restore to
                        // the device.
                        return new RestoreFactoryDefaultsResponse
                        {
                            ErrorDescription = Shared.Resources.CwtGuiResources.DeviceLockState_MessageBox_MessageBox_Text
                        };
                    }

                    // The lock value is disposed at the end of this block, so the lock covers both
                    // the restore and the change notification.
                    using (lockDeviceResult.Value)
                    {
                        // The cast requires the injected device communication to be a
                        // GwtDeviceCommunication. Any other implementation throws
                        // InvalidCastException, which the catch below turns into the generic
                        // failure response.
                        IEnumerable<string> changedParameters = await ((GwtDeviceCommunication)_deviceCommunication).RestoreFactoryDefaultsAsync(connectionHandle, request.Options).ConfigureAwait(false);

                        // The ids returned by the restore are published as online parameter
                        // changes so listeners can pick up the rewritten values.
                        _eventAggregator.OnParameterChanged(changedParameters, SydaRio.DtmManager.ParameterExposure.DataSource.Online, false, true, false);
                    }

                    // A response without ErrorDescription signals success.
                    return new RestoreFactoryDefaultsResponse();
                }
                catch (System.Exception)
                {
                    // Every exception, including cancellation through the token, is swallowed and
                    // mapped to the generic operation-failed message, so the caller never sees the
                    // original exception.
                    return new RestoreFactoryDefaultsResponse
                    {
                        ErrorDescription = Common.Resources.UserMessages.OperationFailed_Message
                    };
                }
            }
        }
    }
}
