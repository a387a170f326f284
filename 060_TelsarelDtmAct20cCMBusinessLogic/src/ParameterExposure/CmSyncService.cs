/*
 * Keeps an offline parameter model and the device's online parameter model in step for the fixed
 * id list in Parameters, pairing each offline and online value parameter by id. Storing opens a
 * short connection, locks the device, refreshes the online model and copies only differing offline
 * values into it. It then writes just those ids to the device, copies ApplicationParameterHash
 * from online to offline, and saves the offline dataset. Loading refreshes the online model and
 * copies every listed online value into the offline model before saving. Both flows close the
 * connection before raising change notifications and DatasetsSynced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Fdt;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    internal class CmSyncService : ISyncServiceAsync
    {
        private readonly IDtmComponentAsync _dtmComponent;
        private readonly ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> _lockingService;

        private readonly OnlineParameterModel _onlineDataset;        
        private readonly OfflineParameterModel _offlineDataset;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> _internalCommunication;

        public CmSyncService(IDtmComponentAsync dtmComponent,
            ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> lockingService,
            OnlineParameterModel onlineDataset, OfflineParameterModel offlineDataset, IEventAggregator eventAggregator, IDeviceCommunicationAsync deviceCommunication, IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication)
        {
            _dtmComponent = dtmComponent;
            _lockingService = lockingService;
            _onlineDataset = onlineDataset;
            _offlineDataset = offlineDataset;
            _eventAggregator = eventAggregator;
            _deviceCommunication = deviceCommunication;
            _internalCommunication = internalCommunication;
        }

        /// <summary>
        /// Raised after a load, and after a store that wrote at least one parameter; a store with
        /// no differences returns before reaching it.
        /// </summary>
        public event EventHandler<EventArgs> DatasetsSynced;

        public async Task StoreDataToDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            IEnumerable<string> failedParameterIds;
            using (var connectionHandle = await _internalCommunication.OpenShortTimeConnectionAsync(cancellationToken, "Store to device").ConfigureAwait(false))
            {
                // A result without a value means the lock was not obtained; the message box
                // appears only if a frame UI exists, and the exception stops the store before
                // anything is read or written.
                var result = await _lockingService.LockDeviceAsync(connectionHandle, null, cancellationToken).ConfigureAwait(false);
                if (!result.ContainsValue)
                {
                    _dtmComponent.FrameApplication.FrameUi?.ShowMessageBox(UserMessages.MessageBox_DataLocked_Message, UserMessages.MessageBox_DataLocked_Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);                    
                    throw new FdtLockDatasetException(UserMessages.MessageBox_DataLocked_Message);
                }
                var parametersToWrite = new List<string>();
                // Disposing the lock object at the end of this block also covers the early return
                // below.
                using (result.Value)
                {
                    // Refreshing first makes the comparison use current device values rather than
                    // whatever the online model held before.
                    await RefreshOnlineDatasetAsync(connectionHandle).ConfigureAwait(false);

                    foreach (var valueParameterPair in GetParameterPairs())
                    {
                        var offlineValue = valueParameterPair.Item1.GetValue();
                        var onlineParameter = valueParameterPair.Item2;
                        // For example, if offline AIRange differs from the freshly read online
                        // AIRange, the online value is overwritten and "AIRange" is queued, so
                        // unchanged ids are never written.
                        if (!onlineParameter.GetValue().Equals(offlineValue))
                        {
                            onlineParameter.SetValue(offlineValue);
                            parametersToWrite.Add(onlineParameter.Id);
                        }
                    }
                    if (parametersToWrite.Count == 0)
                    {
                        // Leaving here disposes the lock and the connection but skips the hash
                        // copy, the save, the notifications and DatasetsSynced.
                        return;
                    }
                    failedParameterIds = await _deviceCommunication.WriteParametersToDeviceAsync(connectionHandle, parametersToWrite).ConfigureAwait(false);

                    // ApplicationParameterHash is not in Parameters, so it is paired and copied
                    // separately, from the online value into the offline one.
                    var offlineHash = GetValueParameterPair(_offlineDataset.ParameterAccess, _onlineDataset.ParameterAccess, "ApplicationParameterHash");

                    offlineHash.Item1.SetValue(offlineHash.Item2.GetValue());

                    _offlineDataset.Save(_dtmComponent.Dataset, true);
                }
            }
            // These notifications run after the connection and lock are disposed; the ids whose
            // write failed are reported against the offline source.
            _eventAggregator.OnParameterChanged(failedParameterIds, DataSource.Offline, true, true, false);
            _eventAggregator.OnParameterChanged(new[] { "ApplicationParameterHash" }, DataSource.Device, true, true, false);
            OnDatasetsSynced();
        }

        public async Task LoadDataFromDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // Progress moves through 0, 20, 80, 90 and 100 as the connection opens, the refresh
            // ends, the save ends and notification finishes.
            progress.Report(new ProgressInfo(0));
            using (var connectionHandle = await _internalCommunication.OpenShortTimeConnectionAsync(cancellationToken, "Load from Device").ConfigureAwait(false))
            {
                progress.Report(new ProgressInfo(20));
                await RefreshOnlineDatasetAsync(connectionHandle).ConfigureAwait(false);
                progress.Report(new ProgressInfo(80));
            }
            // The copy runs after the connection is closed and overwrites every listed offline
            // value, even for ids whose refresh failed, because those failures are only reported.
            SynchronizeOfflineDataset();
            _offlineDataset.Save(_dtmComponent.Dataset, true);
            progress.Report(new ProgressInfo(90));
            // Null is passed here instead of a list of ids.
            _eventAggregator.OnParameterChanged(null, DataSource.Device, true, true, false);
            OnDatasetsSynced();
            progress.Report(new ProgressInfo(100));
        }

        /// <summary>
        /// The direct casts throw InvalidCastException if an id resolves to a parameter that is not
        /// a value parameter of the expected kind.
        /// </summary>
        private static Tuple<OfflineValueParameter, OnlineValueParameter> GetValueParameterPair(IParameterAccess offlineParameterAccess, IParameterAccess onlineParameterAccess, string parameterId)
        {
            return new Tuple<OfflineValueParameter, OnlineValueParameter>((OfflineValueParameter)offlineParameterAccess.GetParameter(parameterId), (OnlineValueParameter)onlineParameterAccess.GetParameter(parameterId));
        }

        /// <summary>
        /// This list sets the scope of both directions, and its order is the order of the pairs and
        /// of the ids queued for writing.
        /// </summary>
        private static readonly string[] Parameters = new[]
        {
            "DeviceTag",
            "HardwareVersion",
            "SerialNumber",

            "AIRange",
            "AIMeasuringMethod",
            "AORange",
            "TransferFunction",
            "AOFaultBehavior",
            "AOSubstituteValue",            
            "AIThresholdValue",
            "AIThresholdHysteresis",
            "HighHighLimitAlarmLevel",
            "HighHighLimitAlarmHysteresis",
            "HighHighLimitAlarmOnDelay",
            "HighHighLimitAlarmOffDelay",
            "HighHighLimitAlarmRelayEnable",
            "HighLimitAlarmLevel", 
            "HighLimitAlarmHysteresis", 
            "HighLimitAlarmOnDelay", 
            "HighLimitAlarmOffDelay", 
            "HighLimitAlarmRelayEnable", 
            "LowLimitAlarmLevel", 
            "LowLimitAlarmHysteresis", 
            "LowLimitAlarmOnDelay", 
            "LowLimitAlarmOffDelay", 
            "LowLimitAlarmRelayEnable", 
            "LowLowLimitAlarmLevel", 
            "LowLowLimitAlarmHysteresis", 
            "LowLowLimitAlarmOnDelay", 
            "LowLowLimitAlarmOffDelay", 
            "LowLowLimitAlarmRelayEnable", 
            "RelayMode",
            "NE107PrimDiagSetup01To08"
        };

        private async Task RefreshOnlineDatasetAsync(IDeviceConnection deviceConnection)
        {
            var failedParameterIds = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(deviceConnection, Parameters).ConfigureAwait(false);            
            // Reuses the result when it is already an array, so it is enumerated only once.
            var parameterIds = failedParameterIds as string[] ?? failedParameterIds.ToArray();
            if(parameterIds.Any())
            {
                // Refresh failures are reported but do not stop the store or load that called this
                // method.
                _eventAggregator.OnParameterChanged(parameterIds, DataSource.Offline, false, true, true);
            }            
        }

        private void SynchronizeOfflineDataset()
        {
            foreach (var valueParameterPair in GetParameterPairs())
            {
                var offlineParameter = valueParameterPair.Item1;
                var onlineParameter = valueParameterPair.Item2;
                offlineParameter.SetValue(onlineParameter.GetValue());
            }
        }

        private IEnumerable<Tuple<OfflineValueParameter, OnlineValueParameter>> GetParameterPairs()
        {
            var offlineParameterAccess = _offlineDataset.ParameterAccess;
            var onlineParameterAccess = _onlineDataset.ParameterAccess;

            // Select is lazy, so the parameter lookups happen while the caller iterates, once for
            // each enumeration.
            return Parameters.Select(parameterId => GetValueParameterPair(offlineParameterAccess, onlineParameterAccess, parameterId));            
        }

        private void OnDatasetsSynced()
        {
            // The null-conditional call makes having no subscribers harmless.
            DatasetsSynced?.Invoke(this, new EventArgs());
        }

    }
}
