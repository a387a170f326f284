/*
 * Keeps a fixed list of device parameters in step between the offline (stored) dataset and the
 * online (device) dataset, in either direction. A store opens a short connection and locks the
 * device. It copies offline values into the online parameters that differ, writes just those ids,
 * then copies the hash value into the offline dataset, marks it in sync, saves it and raises
 * notifications. A load refreshes the list from the device, copies every online value into the
 * offline dataset, sets its initialized and in-sync flags, saves it and notifies. Both directions
 * pair parameters by id through GetParameterPairs and end by raising DatasetsSynced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SydaRio.DtmManager;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;
using SydaRio.DtmManager.ParameterExposure;
using Fdt;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    internal sealed class GwtSyncService : ISyncServiceAsync
    {
        #region Fields

        private readonly IDtmComponentAsync _dtmComponent;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly ILockingService<ModbusTransactionRequest, ModbusTransactionResponse> _lockingService;
        private readonly OnlineParameterModel _onlineDataset;
        private readonly OfflineParameterModel _offlineDataset;
        private readonly IInternalModbusCommunication _internalModbusCommunication;

        /// <summary>
        /// Ids synced in both directions, in this order. Each id must exist in both datasets as a
        /// value parameter of the cast type. The hash value and the sync flags are not listed; they
        /// are handled separately after a store or load.
        /// </summary>
        private static readonly string[] Parameters =
        {
            "DeviceTag",

            "IPv4Address",
            "IPv4AddressAssignmentMode",
            "IPv4DefaultGateway",
            "IPv4SubnetMask",
            "ModbusProcessValueDataFormat",
            "TCPPort",
            "NE107PrimDiagSetup01NewCCDevice",
            "NE107PrimDiagSetup02MissingCCDevice",
            "NE107PrimDiagSetup03InvalidCCDevice",
            "NE107PrimDiagSetup04DuplicateCCDeviceAddress",
            "NE107PrimDiagSetup05GatewayFault",
            "NE107PrimDiagSetup06NoLinkAtRemoteBus",
            "NE107PrimDiagSetup07SyncInProgress",
            "NE107PrimDiagSetup08LocalBusCommDisturbed"
        };
        #endregion Fields

        #region Ctor

        public GwtSyncService(
            IDtmComponentAsync dtmComponent,
            IEventAggregator eventAggregator,
            IDeviceCommunicationAsync deviceCommunication,
            ILockingService<ModbusTransactionRequest, ModbusTransactionResponse> lockingService,
            OnlineParameterModel onlineDataset,
            OfflineParameterModel offlineDataset,
            IInternalModbusCommunication internalModbusCommunication)
        {
            _dtmComponent = dtmComponent;
            _eventAggregator = eventAggregator;
            _deviceCommunication = deviceCommunication;
            _lockingService = lockingService;
            _onlineDataset = onlineDataset;
            _offlineDataset = offlineDataset;
            _internalModbusCommunication = internalModbusCommunication;
        }
        #endregion Ctor

        #region Implementation of ISyncService

        /// <summary>
        /// Raised at the end of a store or load. A store that finds no differences returns before
        /// reaching it.
        /// </summary>
        public event EventHandler<EventArgs> DatasetsSynced;

        public async Task StoreDataToDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            IEnumerable<string> failedParameterIds;
            // One handle serves both the lock and the write. The lock's using is nested inside, so
            // the lock is disposed before the connection closes.
            using (IConnectionHandle<ModbusTransactionRequest, ModbusTransactionResponse> connectionHandle = await _internalModbusCommunication.OpenShortTimeConnectionAsync(cancellationToken, "Store to device").ConfigureAwait(false))
            {
                // A result without a value means the lock was refused. The user is told through
                // the frame UI when one exists, then an exception ends the store before any value
                // is copied.
                var lockingResult = await _lockingService.LockDeviceAsync(connectionHandle, null, cancellationToken).ConfigureAwait(false);
                if (!lockingResult.ContainsValue)
                {
                    _dtmComponent.FrameApplication.FrameUi?.ShowMessageBox(
                        UserMessages.MessageBox_DataLocked_Message,
                        UserMessages.MessageBox_DataLocked_Caption,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Asterisk);
                    throw new FdtLockDatasetException(UserMessages.MessageBox_DataLocked_Message);
                }

                var changedParameterIds = new List<string>();
                using (lockingResult.Value)
                {
                    foreach (Tuple<OfflineValueParameter, OnlineValueParameter> parameterPair in GetParameterPairs())
                    {
                        // The offline value must implement IConvertible or this cast throws.
                        // Equality uses the online value's own Equals.
                        IConvertible value = (IConvertible)parameterPair.Item1.GetValue();
                        OnlineValueParameter onlineParameter = parameterPair.Item2;

                        // Only differing values are set and collected. If only TCPPort differs,
                        // the write below carries just "TCPPort".
                        if (!onlineParameter.GetValue().Equals(value))
                        {
                            onlineParameter.SetValue(value);
                            changedParameterIds.Add(onlineParameter.Id);
                        }
                    }

                    // With no differences there is no write, no save, no notification and no
                    // DatasetsSynced.
                    if (changedParameterIds.Count == 0)
                    {
                        return;
                    }

                    // The result holds the ids the device did not accept; that list is what the
                    // online notification below reports.
                    failedParameterIds = await _deviceCommunication.WriteParametersToDeviceAsync(connectionHandle, changedParameterIds).ConfigureAwait(false);
                    // Takes the online dataset's current hash value into the offline dataset once
                    // the write has run.
                    var lostIdentParameterPair = GetValueParameterPair(
                        _offlineDataset.ParameterAccess,
                        _onlineDataset.ParameterAccess,
                        "GatewayConfigHashValue");

                    lostIdentParameterPair.Item1.SetValue(lostIdentParameterPair.Item2.GetValue());

                    // Set regardless of whether failedParameterIds is empty.
                    _offlineDataset.ParameterAccess.SetParameterValue(
                        "OfflineDataIsInSyncParameterId",
                        true);

                    _offlineDataset.Save(_dtmComponent.Dataset, true);
                }
            }

            // Both notifications run only after the lock is released and the connection is closed.
            _eventAggregator.OnParameterChanged(
                failedParameterIds,
                DataSource.Online,
                true,
                true,
                false);

            // Names only the two offline ids set outside the Parameters list, since the copied
            // parameters were written online, not offline.
            _eventAggregator.OnParameterChanged(
                new[] { "GatewayConfigHashValue", "OfflineDataIsInSyncParameterId" },
                DataSource.Offline,
                true,
                true,
                false);

            OnDatasetsSynced();
        }

        public async Task LoadDataFromDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // Progress reports 0 before connecting, 20 once connected, 80 after the refresh, 90
            // after saving and 100 at the end.
            progress.Report(new ProgressInfo(0));
            using (IConnectionHandle<ModbusTransactionRequest, ModbusTransactionResponse> connectionHandle = await _internalModbusCommunication.OpenShortTimeConnectionAsync(cancellationToken, "Load from Device").ConfigureAwait(false))
            {
                progress.Report(new ProgressInfo(20));
                // Returns the ids that could not be read from the device.
                IEnumerable<string> notLoadedParameterIds = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(connectionHandle, Parameters).ConfigureAwait(false);

                progress.Report(new ProgressInfo(80));
                // Materialised once so the sequence is not enumerated twice; an existing array is
                // reused as is.
                string[] loadedParameterIds = (notLoadedParameterIds as string[] ?? notLoadedParameterIds.ToArray());
                // When the sequence is empty, no online notification is raised.
                if (loadedParameterIds.Any())
                {
                    _eventAggregator.OnParameterChanged(
                        loadedParameterIds,
                        DataSource.Online,
                        false,
                        true,
                        true);
                }
            }

            // Runs after the connection is closed and copies every listed value, whether or not
            // the refresh loaded it.
            SynchronizeOfflineDataset();

            _offlineDataset.Save(_dtmComponent.Dataset, true);
            progress.Report(new ProgressInfo(90));

            _eventAggregator.OnParameterChanged(
                null,
                DataSource.Offline,
                true,
                true,
                false);

            OnDatasetsSynced();
            progress.Report(new ProgressInfo(100));
        }

        /// <summary>
        /// Looks up the same id in both datasets. A parameter of another type makes the cast throw
        /// InvalidCastException, while a null lookup result passes through as null.
        /// </summary>
        private static Tuple<OfflineValueParameter, OnlineValueParameter> GetValueParameterPair(IParameterAccess offlineParameterAccess, IParameterAccess onlineParameterAccess, string parameterId)
        {
            return new Tuple<OfflineValueParameter, OnlineValueParameter>(
                (OfflineValueParameter)offlineParameterAccess.GetParameter(parameterId),
                (OnlineValueParameter)onlineParameterAccess.GetParameter(parameterId));
        }

        /// <summary>
        /// Both flags are set only after every pair has been copied; an exception from a pair
        /// leaves them unchanged.
        /// </summary>
        private void SynchronizeOfflineDataset()
        {
            // Copy parameter values from online dataset to offline dataset
            foreach (Tuple<OfflineValueParameter, OnlineValueParameter> parameterPair in GetParameterPairs())
            {
                OfflineValueParameter offlineParameter = parameterPair.Item1;
                OnlineValueParameter onlineParameter = parameterPair.Item2;
                offlineParameter.SetValue(onlineParameter.GetValue());
            }

            _offlineDataset.ParameterAccess.SetParameterValue("OfflineDataInitialized", true);
            _offlineDataset.ParameterAccess.SetParameterValue("OfflineDataIsInSyncParameterId", true);
        }

        /// <summary>
        /// Select is lazy, so the lookups run each time the result is enumerated, against the
        /// access objects captured here.
        /// </summary>
        private IEnumerable<Tuple<OfflineValueParameter, OnlineValueParameter>> GetParameterPairs()
        {
            IParameterAccess offlineParameterAccess = _offlineDataset.ParameterAccess;
            IParameterAccess onlineParameterAccess = _onlineDataset.ParameterAccess;

            return Parameters.Select(parameterId => GetValueParameterPair(offlineParameterAccess, onlineParameterAccess, parameterId));
        }

        private void OnDatasetsSynced()
        {
            // The null check makes raising it harmless with no subscribers; handlers run
            // synchronously on the caller's thread.
            DatasetsSynced?.Invoke(this, EventArgs.Empty);
        }

        #endregion Private parts
    }
}
