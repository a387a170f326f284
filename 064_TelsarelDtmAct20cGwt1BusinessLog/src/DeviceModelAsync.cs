/*
 * Builds and exposes the device model of one DTM instance. Initialize first sets up a shared
 * DeviceModelCore, then creates each facade object from the core's services and the component's
 * runtime data and stores it in a property. The core receives getter lambdas instead of the
 * facades, because those facades are only assigned after the core is ready. Several interface
 * members return null or throw, so callers get no implementation for them. Initialize must run
 * before any facade property is read, since they stay null until then; ReleaseAsync forwards to
 * the core.
 */
using System;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network;
using static Fdt.UserInfo;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.DeviceData;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.InstanceData;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.Reporting;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ModbusTableExport;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure;
using System.Windows.Threading;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.NetworkData;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    public sealed class DeviceModelAsync : IDeviceModelAsync
    {
        /// <summary>
        /// Holds every shared service, such as the datasets, event aggregators and communication
        /// objects; it is constructed with this object but stays empty until Initialize calls its
        /// Initialize.
        /// </summary>
        readonly DeviceModelCore _deviceModelCore = new DeviceModelCore();

        public IUserInterfaceConnectorAsync UserInterfaceConnector { get; private set; }
        public ICommandFunctionAsync CommandFunction { get; private set; }
        public IOnlineOperationAsync OnlineOperations { get; private set; }
        /// <summary>
        /// This member and the others written with =&gt; null return null on every read, even after
        /// Initialize.
        /// </summary>
        public IDtmMessageConnectorAsync DtmMessageConnector => null;
        public INetworkData NetworkData { get; private set; }
        public IInstanceDataAsync InstanceData { get; private set; }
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
        public ChildCommunicationChannelAsync ChildCommunicationChannel { get; private set; }
        public IChildDtmEvents ChildDtmEvents { get; private set; }
        public ICommunicationControllerAsync CommunicationController { get; private set; }

        public void Initialize(IDtmComponentAsync dtmComponent, DatasetState datasetState, FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            var dtmSystemTag = dtmComponent.RuntimeInformation.DtmSystemTag;
            var userLevel = dtmComponent.RuntimeInformation.UserInfo.Level;

            // The lambdas read InstanceData, NetworkData, DeviceData and CommunicationController
            // at call time. Those are assigned further down, so a call made before that returns
            // null. The cast matches the GwtCommunicationControllerAsync assigned below, and a
            // null value casts to null without throwing.
            _deviceModelCore.Initialize(dtmComponent, datasetState, newChildTopology, () => InstanceData, () => NetworkData, userLevel,
                () => DeviceData, () => (GwtCommunicationControllerAsync)CommunicationController, dtmSystemTag);

            // Reads the core's current communication state on each call, so NetworkData and the
            // user interface connector both see later changes instead of a value captured here.
            Func<Telsarel.Dtm.Common.BusinessLogic.Communication.CommunicationState> communicationStateGetter = () => _deviceModelCore.InternalCommunication.CommunicationState;

            // The facades below take their services from the core, so they must be created after
            // _deviceModelCore.Initialize has filled those properties.
            InstanceData = new GwtInstanceData(dtmSystemTag, _deviceModelCore.EventAggregator, _deviceModelCore.SyncService);
            NetworkData = new GwtNetworkData(_deviceModelCore.EventAggregator, _deviceModelCore.GwtEventAggregator, communicationStateGetter,
                _deviceModelCore.OfflineDataset, _deviceModelCore.OnlineDataset, dtmSystemTag, dtmComponent.Dataset);
            HardwareInformation = new GwtHardwareInformation();
            Ports = new GwtPorts();
            Reporting = new GwtReporting(_deviceModelCore.DeviceCommunication, _deviceModelCore.InternalCommunication, _deviceModelCore.EventAggregator, _deviceModelCore.OnlineDataset, _deviceModelCore.OfflineDataset);
            CommunicationController = new GwtCommunicationControllerAsync(dtmComponent, _deviceModelCore.ModbusCommunicationController);
            // The sub-topology works over the core's child list and proxy provider, and the
            // scanning part uses the same online dataset that Reporting and OnlineOperations are
            // given.
            ChildCommunicationChannel = new ChildCommunicationChannelAsync(_deviceModelCore.ChildCommunication, new GwtChildSubTopology(_deviceModelCore.ChildList, _deviceModelCore.DtmProxyProvider), new GwtChildScanning(_deviceModelCore.InternalCommunication, _deviceModelCore.DeviceCommunication, _deviceModelCore.OnlineDataset)) { UseSequentialCommunication = true };
            OnlineOperations = new GwtOnlineOperation(_deviceModelCore.SyncService, _deviceModelCore.EventAggregator, _deviceModelCore.DeviceCommunication, _deviceModelCore.OnlineDataset, dtmSystemTag,
                userLevel, _deviceModelCore.InternalCommunication);
            DeviceData = new GwtDeviceData(dtmSystemTag, _deviceModelCore.EventAggregator, _deviceModelCore.SyncService);
            CommandFunction = new GwtCommandFunction(_deviceModelCore.ModbusTableExporter);
            // Kept as its concrete type so UpdateFunctions can be called on it at the end, after
            // the interface property is set.
            var userInterfaceConnector = new GwtUserInterfaceConnector(
                _deviceModelCore.EventAggregator,
                _deviceModelCore.SyncService,
                communicationStateGetter,
                _deviceModelCore.MessageHandlerFactory,
                dtmComponent.Functions,
                dtmComponent.Logger,
                _deviceModelCore.DeviceModelDefinition,
                userLevel);
            UserInterfaceConnector = userInterfaceConnector;
            ChildDtmEvents = new ChildEvents(_deviceModelCore.ChildList, _deviceModelCore.DtmProxyProvider, dtmComponent.Logger);

            // Hands the child communication channel configurations to the component once all
            // facades exist.
            dtmComponent.Channels.SetCommunicationChannels(GwtChildCommunication.GetChannelConfigurations());

            // Runs last, once every property and the channels are in place.
            userInterfaceConnector.UpdateFunctions();
        }

        /// <summary>
        /// Forwards to the core without resuming on the caller's context. The core shown here
        /// ignores both arguments and returns an already completed task, so the call completes at
        /// once.
        /// </summary>
        public async Task ReleaseAsync(Boolean deleteInstance, IProgress<ProgressInfo> progress)
        {
            await _deviceModelCore.ReleaseAsync(deleteInstance, progress).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns null for every roleId; no role access object is created.
        /// </summary>
        public IDeviceModelRoleAccessAsync CreateDeviceModelRoleAccess(Guid roleId)
        {
            return null;
        }

        public Task CloseDeviceModelRoleAccessAsync(Guid roleId)
        {
            // Throws NotSupportedException whatever the roleId.
            throw new NotSupportedException();
        }

        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }
    }
}
