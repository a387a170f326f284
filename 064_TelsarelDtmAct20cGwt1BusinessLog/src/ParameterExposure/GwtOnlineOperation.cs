using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using static Fdt.UserInfo;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using System.Linq;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Implements the main entry point for all FDT standard commands based on the selected Minimax-Sync service.
    /// </summary>
    internal class GwtOnlineOperation : IOnlineOperationAsync
    {
        #region Fields
        private readonly ISyncServiceAsync _syncService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly OnlineParameterModel _onlineDataset;
        private readonly Guid _dtmSystemTag;
        private readonly IInternalModbusCommunication _internalModbusCommunication;
        #endregion

        #region Miscellaneous
        /// <summary>
        ///   Initializes a new instance of the <see cref="GwtOnlineOperation"/> class
        ///   and registers for parameter changes of the event aggregator.
        /// </summary>
        /// <param name="syncService">
        ///   The synchronisation service for Minimax DTMs. 
        /// </param>
        /// <param name="eventAggregator">
        ///   The singleton event aggregator.
        /// </param>
        /// <param name="deviceCommunication">
        ///   The device communication.
        /// </param>
        /// <param name="onlineDataset">
        ///   The online dataset.
        /// </param>
        /// <param name="dtmSystemTag">
        ///   The DTM system tag.
        /// </param>
        /// <param name="userLevel">
        ///   The level of the logged in user.
        /// </param>
        /// <param name="internalModbusCommunication">
        ///   The internal modbus communication.
        /// </param>
        public GwtOnlineOperation(ISyncServiceAsync syncService, IEventAggregator eventAggregator,
            IDeviceCommunicationAsync deviceCommunication, OnlineParameterModel onlineDataset,
            Guid dtmSystemTag, UserLevel userLevel, IInternalModbusCommunication internalModbusCommunication)
        {
            _syncService = syncService;
            _eventAggregator = eventAggregator;
            _deviceCommunication = deviceCommunication;
            _onlineDataset = onlineDataset;
            _dtmSystemTag = dtmSystemTag;
            _internalModbusCommunication = internalModbusCommunication;

            // Only administrators may read or write the whole dataset; every other level gets no
            // transfer.
            SupportedTransfers = userLevel == UserLevel.Administrator ? SupportedTransfer.Download | SupportedTransfer.Upload :
                SupportedTransfer.None;

            //Ensure that device status gets read when the NE107 device status changs
            eventAggregator.ParameterChanged += HandleParameterChanged;
        }
        #endregion

        #region Events
        /// <inheritdoc />
        public event DeviceStatusChangedEventHandler DeviceStatusChanged;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets a value indicating what types of data transfer is supported.
        /// </summary>
        public SupportedTransfer SupportedTransfers { get; }
        #endregion

        #region Public Methods
        /// <inheritdoc />
        public Task ReadDataFromDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return _syncService.LoadDataFromDeviceAsync(progress, cancellationToken);
        }

        /// <inheritdoc />
        public Task WriteDataToDeviceAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return _syncService.StoreDataToDeviceAsync(progress, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<DeviceStatus> ReadDeviceStatusAsync(IProgress<ProgressInfo> progress)
        {
            // A short connection is opened just for this read and is disposed before the status is
            // mapped.
            using (var connectionHandle = await _internalModbusCommunication.OpenShortTimeConnectionAsync(CancellationToken.None,
                "Read Device Status").ConfigureAwait(false))
            {
                // Only the gateway NE107 value is refreshed, not the full polling list.
                var changedParameters = (await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(connectionHandle,
                    "NE107DeviceStatusGateway").ConfigureAwait(false)).ToList();

                // The change is published with source Dataset, so HandleParameterChanged raises
                // DeviceStatusChanged as well as this call returning the status.
                if (changedParameters.Any())
                {
                    _eventAggregator.OnParameterChanged(changedParameters, DataSource.FromDataSet, false, true, true);
                }
            }

            // The status is taken from the model, so when nothing changed the last known value is
            // returned.
            return ReadDeviceStatusFromParameterModel();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Converts the NE107 device status to status flag.
        /// </summary>
        /// <param name="status">The NE107 device status</param>
        /// <returns>The Status </returns>
        /// <exception cref="ArgumentOutOfRangeException">When an unknown value is given</exception>
        private static StatusFlag? ToStatusFlag(NE107Status status)
        {
            // NotAvailable maps to null so the host gets no status; a value outside the enum
            // throws ArgumentOutOfRangeException.
            return status switch
            {
                NE107Status.DiagnosisEnabled => StatusFlag.Ok,
                NE107Status.MaintenanceRequired => StatusFlag.Maintenance,
                NE107Status.Failure => StatusFlag.Failure,
                NE107Status.FunctionCheck => StatusFlag.FunctionCheck,
                NE107Status.OutOfSpecification => StatusFlag.OutOfSpecification,
                NE107Status.DiagnosisDisabled => null,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        ///   Handles parameter changes.
        /// </summary>
        /// <param name="sender">
        ///   Not evaluated.
        /// </param>
        /// <param name="e">
        ///   The parameter value event args.
        /// </param>
        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Check if source dataset has been updated - devicestatus updates only from online dataset updates not from device updates.
            if (e.DataSource != DataSource.FromDataSet || !e.ParameterValueChanged)
            {
                // Changes from other sources, or those that left the value the same, must not
                // raise a status event.
                return;
            }

            // Do not check on reference parameters, update status on
            // - all parameter change, name list is null
            // - single parameter change, name == NE107DeviceStatusGateway
            if (e.ChangedParameters == null ||
                e.ChangedParameters.Contains("NE107DeviceStatusGateway"))
            {
                // A null list means the whole dataset changed, so the status may also have
                // changed.
                var status = ReadDeviceStatusFromParameterModel();
                OnDeviceStatusChanged(status);
            }
        }

        /// <summary>
        ///   Raises the DeviceStatusChanged event
        /// </summary>
        /// <param name="status">
        ///   The new device status.
        /// </param>
        private void OnDeviceStatusChanged(DeviceStatus? status)
        {
            // The system tag identifies this DTM instance to the host; with no subscribers nothing
            // happens.
            DeviceStatusChanged?.Invoke(_dtmSystemTag, status);
        }

        /// <summary>
        ///   Retrieves the current device status from the online dataset.
        /// </summary>
        /// <returns>
        ///   The current device status or <code>null</code> if none is available.
        /// </returns>
        private DeviceStatus? ReadDeviceStatusFromParameterModel()
        {
            // The stored int is cast to NE107Status without a range check, so an unknown number
            // only fails inside ToStatusFlag.
            var mapped = ToStatusFlag((NE107Status)_onlineDataset.ParameterAccess.GetParameterValue<int>("NE107DeviceStatusGateway"));

            // A null flag from NotAvailable gives a null status instead of a DeviceStatus.
            return mapped == null ? null : new DeviceStatus(mapped.Value);
        }
        #endregion
    }
}
