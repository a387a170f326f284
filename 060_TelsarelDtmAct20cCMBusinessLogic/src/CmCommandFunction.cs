/*
 * Restores a device's factory defaults on request, with a single command id routed to one private
 * routine. That routine opens a short-timeout connection, locks the device on it, asks the user to
 * confirm when a frame UI is present, and sends one CANopen SDO download of a fixed value to the
 * restore-parameters object. Success raises a parameter-changed event sourced from the device. The
 * lock is disposed before the connection, because the lock's using block is nested inside the
 * connection's.
 */
using System.Windows;
using Telsarel.Dtm.Common.Resources;
using SydaRio.DtmManager.ParameterExposure;
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.Functions;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    /// <summary>
    /// Exposes exactly one command function; any other id is rejected.
    /// </summary>
    internal class CmCommandFunction : ICommandFunctionAsync
    {
        #region constructor

        /// <summary>
        /// Only stores the injected services; nothing is checked for null here.
        /// </summary>
        public CmCommandFunction(IDtmComponentAsync dtmComponent,
            IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication,
            IEventAggregator eventAggregator,
            ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> lockingService)
        {
            _dtmComponent = dtmComponent;
            _internalCommunication = internalCommunication;
            _eventAggregator = eventAggregator;
            _lockingService = lockingService;
        }

        #endregion

        #region ICommandFunctionAsync implementation

        /// <summary>
        /// The parameters, progress and cancellationToken arguments are ignored. An unknown id
        /// yields a faulted task instead of a synchronous throw, so callers see the
        /// ArgumentException only when they await.
        /// </summary>
        public Task<FunctionResult> ExecuteAsync(int functionId, FdtList<FunctionArgument> parameters,
            IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            if (functionId == ApplicationIds.ResetToFactoryDefaults)
            {
                return ExecuteRestoreFactoryDefaults();
            }
            return Task.FromException<FunctionResult>(new ArgumentException("Unknown Command Function Id.", nameof(functionId)));
        }

        #endregion

        /// <summary>
        /// Returns an empty FunctionResult both on success and when the user backs out or the lock
        /// is unavailable; only a failed device write surfaces as an exception.
        /// </summary>
        private async Task<FunctionResult> ExecuteRestoreFactoryDefaults()
        {
            //open connection with short timeout
            var frameUi = _dtmComponent.FrameApplication.FrameUi;
            // CancellationToken.None is passed here and for locking, so once started the operation
            // cannot be cancelled.
            using (var connection = await _internalCommunication.OpenShortTimeConnectionAsync(CancellationToken.None, "RestoreFactoryDefaults")
                .ConfigureAwait(false))
            {
                //lock devices
                var lockResult = await _lockingService.LockDeviceAsync(connection, null, CancellationToken.None)
                    .ConfigureAwait(false);
                // A lock that cannot be obtained is treated as a normal outcome, not an error: the
                // user is told, if a UI exists, and nothing is written.
                if (!lockResult.ContainsValue)
                {
                    //show message-box to notify the user that the data are unavailable because of a running transaction
                    if (frameUi != null)
                    {
                        await frameUi.ShowMessageBoxAsync(UserMessages.MessageBox_DataLocked_Message, UserMessages.MessageBox_DataLocked_Caption)
                            .ConfigureAwait(false);
                    }

                    return new FunctionResult();
                }

                // Holding the lock for the whole confirm-and-write sequence keeps other
                // transactions off the device until the write completes.
                using (lockResult.Value)
                {
                    // Without a frame UI there is no confirmation step and the restore runs
                    // immediately.
                    if (frameUi != null)
                    {
                        //show message-box -> notify the user to confirm the action
                        var messageBoxResult = await frameUi.ShowMessageBoxAsync(TextResources.RestoreFactoryDefaultsDialog_Text, UserInterfaceLabels.DtmFunction_RestoreFactoryDefaults_Label, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.Cancel)
                            .ConfigureAwait(false);
                        //if ok -> restore factory defaults
                        if (messageBoxResult != MessageBoxResult.OK)
                            return new FunctionResult();
                    }

                    //restore factory defaults
                    var req = new CanOpenSdoDownloadRequest(RestoreParametersIndex, RestoreParametersSubIndex,
                        BitConverter.GetBytes(RestoreParametersMagicWord), 3, 1);

                    // The write uses the connection that holds the lock.
                    var result = await connection.CommunicationRequestAsync(req)
                        .ConfigureAwait(false);
                    // Both a response of another type and a download response carrying error
                    // information count as failure.
                    if (!(result is CanOpenSdoDownloadResponse) || ((TransactionResponse)result).ErrorInformation != null)
                    {
                        throw new FdtCommunicationErrorException("Could not restore the parameters");
                    }

                    // Raised only after a confirmed successful write, so listeners are not told of
                    // a change that did not happen.
                    _eventAggregator.OnParameterChanged(null, DataSource.FromDevice, false, true);

                    return new FunctionResult();
                }
            }
        }

        #region private member

        private readonly IDtmComponentAsync _dtmComponent;
        private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> _internalCommunication;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> _lockingService;

        /// <summary>
        /// Index and sub-index of the object written by the restore request; the magic word is sent
        /// as the bytes from BitConverter.GetBytes.
        /// </summary>
        private const ushort RestoreParametersIndex = 0x1011;
        private const byte RestoreParametersSubIndex = 0x04;
        private const uint RestoreParametersMagicWord = 0x64616F6C;

        #endregion
    }
}
