/*
 * Provides online operations for the device. Read and write go straight to the sync service, and
 * transfers are offered in full only at SysDesigner user level, with none at any other level. The
 * device status is an NE107 value held as an int parameter in the online dataset.
 * ReadDeviceStatusAsync refreshes just that parameter over a short-time connection and announces
 * any change through the event aggregator. HandleParameterChanged, subscribed in the constructor,
 * turns device-sourced changes of that parameter into DeviceStatusChanged events carrying the DTM
 * system tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using static Fdt.UserInfo;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    internal class CmOnlineOperation : IOnlineOperationAsync
    {
        private readonly ISyncServiceAsync _syncService;
        private readonly IEventAggregator _eventAggregator;

        private readonly IDeviceCommunicationAsync _deviceCommunication;

        private readonly OnlineParameterModel _onlineDataset;

        private readonly Guid _dtmSystemTag;
        private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse>
            _internalCommunication;

        /// <summary>
        /// This one parameter id is used for the device refresh, for filtering change events and
        /// for reading the status value.
        /// </summary>
        private const string DeviceStatusParameterId = "NE107DeviceStatus";

        public CmOnlineOperation(ISyncServiceAsync syncService, IEventAggregator eventAggregator,
            IDeviceCommunicationAsync deviceCommunication, OnlineParameterModel onlineDataset, Guid dtmSystemTag,
            UserLevel userLevel,
            IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication)
        {
            _syncService = syncService;
            _eventAggregator = eventAggregator;
            _deviceCommunication = deviceCommunication;
            _onlineDataset = onlineDataset;
            _dtmSystemTag = dtmSystemTag;
            _internalCommunication = internalCommunication;

            SupportedTransfers = userLevel == UserLevel.SysDesigner
                ? SupportedTransfer.Full
                : SupportedTransfer.None;

            // The handler also receives the change event that ReadDeviceStatusAsync raises itself,
            // so a status read can fire DeviceStatusChanged.
            eventAggregator.ParameterChanged += HandleParameterChanged;
        }

        public SupportedTransfer SupportedTransfers { get; }

        public event DeviceStatusChangedEventHandler DeviceStatusChanged;

        public Task ReadDataFromDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return _syncService.LoadDataFromDeviceAsync(progress, cancellationToken);
        }

        public Task WriteDataToDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return _syncService.StoreDataToDeviceAsync(progress, cancellationToken);
        }

        public async Task<DeviceStatus> ReadDeviceStatusAsync(IProgress<ProgressInfo> progress)
        {
            // The connection cannot be cancelled and is disposed at the end of the using block,
            // before the status is read from the model.
            using (var connection = await _internalCommunication.OpenShortTimeConnectionAsync(CancellationToken.None, "Read Device Status").ConfigureAwait(false))
            {
                var changedParameters = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(connection, DeviceStatusParameterId).ConfigureAwait(false);

                // The result is reused if it is already a list; otherwise it is copied once, so
                // the sequence is not enumerated twice.
                var changedParametersList = changedParameters as IList<string> ?? changedParameters.ToList();
                if (changedParametersList.Any())
                {
                    // The event is raised only when something changed. DataSource.Device is the
                    // source that HandleParameterChanged requires.
                    _eventAggregator.OnParameterChanged(changedParametersList, DataSource.Device, false, true, true);
                }
            }

            // The status is read from the model whether or not the refresh changed anything.
            return ReadDeviceStatusFromParameterModel();
        }

        /// <summary>
        /// DiagnosisEnabled maps to Ok, and DiagnosisDisabled maps to null, meaning no status. An
        /// int that matches none of the listed values, for example one outside the enum, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static StatusFlag? ToStatusFlag(NE107Status status)
        {
            switch (status)
            {
                case NE107Status.DiagnosisEnabled:
                    return StatusFlag.Ok;
                case NE107Status.Failure:
                    return StatusFlag.Failure;
                case NE107Status.OutOfSpecification:
                    return StatusFlag.OutOfSpecification;
                case NE107Status.MaintenanceRequired:
                    return StatusFlag.Maintenance;
                case NE107Status.FunctionCheck:
                    return StatusFlag.FunctionCheck;
                case NE107Status.DiagnosisDisabled:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Changes from other sources, or events where no value changed, never update the
            // status.
            if (e.DataSource != DataSource.Device || !e.ParameterValueChanged)
            {
                return;
            }

            // A null ChangedParameters list is treated as "anything may have changed", so the
            // status is re-read.
            if (e.ChangedParameters == null || e.ChangedParameters.Contains(DeviceStatusParameterId))
            {
                var deviceStatus = ReadDeviceStatusFromParameterModel();
                OnDeviceStatusChanged(deviceStatus);
            }
        }

        private void OnDeviceStatusChanged(DeviceStatus status)
        {
            // The system tag is passed as the sender. Nothing happens if there are no subscribers.
            DeviceStatusChanged?.Invoke(_dtmSystemTag, status);
        }

        private DeviceStatus ReadDeviceStatusFromParameterModel()
        {
            // The stored int is cast to NE107Status and mapped. For example, DiagnosisDisabled
            // gives a null flag, so this returns null and listeners receive a null status.
            var converted = ToStatusFlag((NE107Status)_onlineDataset.ParameterAccess.GetParameterValue<int>(DeviceStatusParameterId));
            return converted.HasValue ? new DeviceStatus(converted.Value) : null;
        }
    }
}
