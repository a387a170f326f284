/*
 * Resets selected condition-monitoring values on a CANopen device in response to a UI request. The
 * request's flags are packed into one byte, a short-lived connection is opened, the device is
 * locked, and that byte is written with an SDO download to index 0x2090, subindex 0x01. Every
 * exception raised inside the handler is logged and turned into a failed response, so callers
 * always get a response message back.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    internal class ResetConditionMonitoringUiMessageHandler : IUiMessageHandler
    {
        private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> _internalCommunication;
        private readonly ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> _lockingService;
        private readonly IDtmLogger _logger;

        public ResetConditionMonitoringUiMessageHandler(
            IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication,
            ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> lockingService,
            IDtmLogger logger)
        {
            this._internalCommunication = internalCommunication;
            this._lockingService = lockingService;
            this._logger = logger;
        }

        public async Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            try
            {
                // The cast assumes only CmResetConditionMonitoringDataRequest is routed here; any
                // other message type throws InvalidCastException, which the catch below turns into
                // a failed response.
                var resetData = GetResetData(((CmResetConditionMonitoringDataRequest)requestMessage).ResetConditionMonitoringInfo);
                // The payload is the single reset-mask byte built from the request flags.
                var request = new CanOpenSdoDownloadRequest(0x2090, 0x01,
                    new[] { resetData }, 0, 1, 0);

                using (var connectionHandle = await _internalCommunication.OpenShortTimeConnectionAsync(cancellationToken, "Reset Condition Monitoring")
                                                                              .ConfigureAwait(false))
                {
                    var lockResult = await this._lockingService.LockDeviceAsync(connectionHandle, LockLostCallback, cancellationToken).ConfigureAwait(false);
                    // When the lock can't be taken, a Device_Locked failure is returned without
                    // sending anything, and the enclosing using still disposes the connection
                    // handle.
                    if (!lockResult.ContainsValue)
                    {
                        return (new CmResetConditionMonitoringDataResponse(success: false, errorMessage: CmGuiResourceStrings.Device_Locked));
                    }

                    // The nested usings dispose the lock value before the connection handle, so
                    // the lock ends while the connection is still open.
                    using (lockResult.Value)
                    {
                        var response = await connectionHandle.CommunicationRequestAsync(request, cancellationToken).ConfigureAwait(false);
                        // A response of another type, or one carrying ErrorInformation, is thrown
                        // as a communication error so it goes through the same logging path as
                        // every other failure.
                        if (!(response is CanOpenSdoDownloadResponse sdoInitResponse) || sdoInitResponse.ErrorInformation != null)
                        {
                            throw new FdtCommunicationErrorException("Received invalid communication response.");
                        }

                        return (new CmResetConditionMonitoringDataResponse(success: true, errorMessage: null));
                    }
                }

            }
            catch (Exception ex)
            {
                // The log gets a separate logger text and the exception, while the UI only
                // receives the shorter failure text.
                this._logger.LogError(this, ex, CmGuiResourceStrings.ResetConditionMonitoringUi_ResetFailed_Logger);
                return (new CmResetConditionMonitoringDataResponse(success: false, errorMessage: CmGuiResourceStrings.ResetConditionMonitoringUi_ResetFailed));
            }
        }

        /// <summary>
        /// The handler keeps no registrations beyond its injected fields, so there is nothing to
        /// release.
        /// </summary>
        public void Unregister()
        {

        }

        /// <summary>
        /// Sets one bit per flag, from bit 0 for OperationTime up to bit 7 for LowLowCount. For
        /// example, OperationTime plus HighCount gives 0x01 | 0x20 = 0x21. With no flags set the
        /// result is 0, and that byte is still sent.
        /// </summary>
        private static byte GetResetData(ResetConditionMonitoringInfo resetConditionMonitoringInfo)
        {
            byte dataBit = 0;
            if (resetConditionMonitoringInfo.OperationTime)
            {
                dataBit |= 0x01;
            }

            if (resetConditionMonitoringInfo.NumberOfStarts)
            {
                dataBit |= 0x02;
            }

            if (resetConditionMonitoringInfo.HighHighMax)
            {
                dataBit |= 0x04;
            }

            if (resetConditionMonitoringInfo.LowLowMin)
            {
                dataBit |= 0x08;
            }

            if (resetConditionMonitoringInfo.HighHighCount)
            {
                dataBit |= 0x10;
            }

            if (resetConditionMonitoringInfo.HighCount)
            {
                dataBit |= 0x20;
            }

            if (resetConditionMonitoringInfo.LowCount)
            {
                dataBit |= 0x40;
            }

            if (resetConditionMonitoringInfo.LowLowCount)
            {
                dataBit |= 0x80;
            }

            return dataBit;
        }

        /// <summary>
        /// Passed to LockDeviceAsync as the lock-lost notification; it does nothing, so a lost lock
        /// is not reported by this handler.
        /// </summary>
        private void LockLostCallback()
        {
        }
    }
}
