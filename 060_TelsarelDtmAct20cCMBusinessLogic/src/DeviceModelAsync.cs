/*
 * Builds and holds the parts of the DTM's device model. Initialize first sets up a shared core,
 * then creates each feature object from the core's event aggregator, sync service, datasets and
 * communication objects. Properties with private setters stay null until Initialize runs, and the
 * expression-bodied ones always return null. The user interface connector's function list is
 * refreshed at the end, once every part has been assigned. Release is delegated to the core.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network;
using Fdt.Exceptions;
using Fdt.Frame;
using static Fdt.UserInfo;
using System;
using System.Threading.Tasks;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Communication;
using Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Reporting;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    internal sealed class DeviceModelAsync : IDeviceModelAsync
    {
        /// <summary>
        /// Created together with the instance and shared by the feature objects built in
        /// Initialize; it also performs the release.
        /// </summary>
        private readonly DeviceModelCore _deviceModelCore = new DeviceModelCore();

        /// <summary>
        /// This property and the others with private setters are assigned only in Initialize and
        /// are null before it runs.
        /// </summary>
        public IUserInterfaceConnectorAsync UserInterfaceConnector { get; private set; }

        public ICommandFunctionAsync CommandFunction { get; private set; }

        public IOnlineOperationAsync OnlineOperations { get; private set; }

        public IDtmMessageConnectorAsync DtmMessageConnector { get; private set; }

        public INetworkData NetworkData { get; private set; }

        public IInstanceDataAsync InstanceData { get; private set; }

        /// <summary>
        /// Expression-bodied members like this one return null, so this device model offers no
        /// object for these features.
        /// </summary>
        public IProcessDataAsync ProcessData => null;

        public IProcessImageAsync ProcessImage => null;

        public INetworkInfoValidationAsync NetworkInfoValidation => null;

        public IDeviceCustomConfigurationAsync DeviceCustomConfiguration => null;

        public IInstanceCustomConfigurationAsync InstanceCustomConfiguration => null;

        public IReportingAsync Reporting { get; private set; }

        public IHardwareInformationAsync HardwareInformation { get; private set; }

        public IDeviceDataAsync DeviceData { get; private set; }

        public IComparisonAsync Comparison => null;

        public IPortsAsync Ports { get; private set; }

        public ChildCommunicationChannelAsync ChildCommunicationChannel => null;

        public IChildDtmEvents ChildDtmEvents => null;

        public ICommunicationControllerAsync CommunicationController { get; private set; }

        public void Initialize(IDtmComponentAsync dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            // The system tag, user level and device type are read once from the runtime
            // information and passed to several feature constructors.
            var dtmSystemTag = dtmComponent.RuntimeInformation.DtmSystemTag;
            var userLevel = dtmComponent.RuntimeInformation.UserInfo.Level;
            var deviceType = dtmComponent.RuntimeInformation.ActiveDeviceType;

            // The core is initialized before the properties below are assigned, so it receives
            // getters instead of values. Each lambda reads its property when called: during this
            // step it returns null, and later it returns the object assigned below.
            _deviceModelCore.Initialize(dtmComponent, datasetState,
                () => InstanceData,
                () => NetworkData,
                userLevel,
                () => DeviceData,
                dtmSystemTag);

            // Reads the internal communication state on each call, so the connector gets the
            // current state rather than a snapshot.
            Func<CommunicationState> communicationStateGetter = () => _deviceModelCore.InternalCommunication.CommunicationState;

            InstanceData = new CmInstanceData(dtmSystemTag, _deviceModelCore.EventAggregator, _deviceModelCore.SyncService);
            NetworkData = new CmNetworkData(_deviceModelCore.EventAggregator, _deviceModelCore.OfflineDataset, dtmSystemTag, dtmComponent.Dataset);
            HardwareInformation = new CmHardwareInformation();
            Ports = new CmPorts();
            Reporting = new CmReporting(_deviceModelCore.DeviceCommunication, _deviceModelCore.InternalCommunication, _deviceModelCore.EventAggregator, _deviceModelCore.OnlineDataset, _deviceModelCore.OfflineDataset, deviceType);
            // Taken directly from the core rather than created here.
            CommunicationController = _deviceModelCore.CommunicationController;
            OnlineOperations = new CmOnlineOperation(_deviceModelCore.SyncService, _deviceModelCore.EventAggregator, _deviceModelCore.DeviceCommunication, _deviceModelCore.OnlineDataset,dtmSystemTag, userLevel, _deviceModelCore.InternalCommunication);
            DeviceData = new CmDeviceData(dtmSystemTag, _deviceModelCore.EventAggregator, _deviceModelCore.SyncService);

            CommandFunction = new CmCommandFunction(dtmComponent, _deviceModelCore.InternalCommunication, _deviceModelCore.EventAggregator, _deviceModelCore.LockingService);

            // Kept in a local of the concrete type so UpdateFunctions can be called on it at the
            // end of Initialize.
            var userInterfaceConnector = new CmUserInterfaceConnector(
                _deviceModelCore.EventAggregator,
                _deviceModelCore.SyncService,
                communicationStateGetter,
                _deviceModelCore.MessageHandlerFactory,
                dtmComponent.Functions,
                dtmComponent.Logger,
                _deviceModelCore.DeviceModelDefinition,
                userLevel);

            UserInterfaceConnector = userInterfaceConnector;

            DtmMessageConnector = new CmDtmMessageConnector(dtmComponent, _deviceModelCore.OfflineDataset);

            // Builds the initial function list only after every part, including the message
            // connector, has been assigned.
            userInterfaceConnector.UpdateFunctions();
        }


        /// <summary>
        /// Delegates release to the core, passing along the deleteInstance flag and the progress
        /// reporter.
        /// </summary>
        public async Task ReleaseAsync(bool deleteInstance, IProgress<ProgressInfo> progress)
        {
            await _deviceModelCore.ReleaseAsync(deleteInstance, progress).ConfigureAwait(false);
        }

        /// <summary>
        /// Role access is not offered, so every caller receives null for any role id.
        /// </summary>
        public IDeviceModelRoleAccessAsync CreateDeviceModelRoleAccess(Guid roleId)
        {
            return null;
        }

        /// <summary>
        /// The method is not async, so the exception is thrown directly at the call rather than
        /// through a faulted Task.
        /// </summary>
        public Task CloseDeviceModelRoleAccessAsync(Guid roleId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Left empty, so deadlock diagnostics are neither logged nor acted on.
        /// </summary>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }
    }
}
