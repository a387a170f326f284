/*
 * Creates and wires the shared services of the device model in one fixed order. That order is the
 * model definition, the offline dataset and child list, the online dataset, the bus mappings,
 * device and internal communication, the Modbus controller, the locking and sync services, the
 * table exporter and the message handler factory. Objects built later receive those built earlier.
 * Several take lambdas that read a dataset or a facade only when called, so they can be handed
 * over before their target exists. Offline data is saved to or loaded from the frame dataset,
 * depending on the dataset state, and adjusted before it is written back.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using static Fdt.UserInfo;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ModbusTableExport;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure;
using System.Windows;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    internal class DeviceModelCore
    {
        /// <summary>
        /// Id of the Boolean parameter added to every offline dataset in CreateOfflineDataset;
        /// internal so other classes in this assembly can use the same id.
        /// </summary>
        internal const string OfflineDataIsInSyncParameterId = "OfflineDataIsInSyncParameterId";
        /// <summary>
        /// One shared empty token, passed as both token arguments of that parameter.
        /// </summary>
        static readonly ResourceToken EmptyToken = new ResourceToken(string.Empty);

        public ChildList<CanOpenDeviceAddress, ChildDtmInfo<CanOpenDeviceAddress>> ChildList { get; private set; }
        public IEventAggregator EventAggregator { get; private set; }
        public ISyncServiceAsync SyncService { get; private set; }
        public IGwtEventAggregator GwtEventAggregator { get; private set; }
        public IInternalModbusCommunication InternalCommunication { get; private set; }
        public OfflineParameterModel OfflineDataset { get; private set; }
        public OnlineParameterModel OnlineDataset { get; private set; }
        public IDeviceCommunicationAsync DeviceCommunication { get; private set; }
        public IModbusTableExporter ModbusTableExporter { get; private set; }
        public IUiMessageHandlerFactory MessageHandlerFactory { get; private set; }
        public IDtmProxyProvider DtmProxyProvider { get; private set; }
        public IDeviceModelDefinition DeviceModelDefinition { get; private set; }
        public ModbusCommunicationController ModbusCommunicationController { get; private set; }
        public IChildCommunicationAsync ChildCommunication { get; private set; }

        public void Initialize(
            IDtmComponentAsync dtmComponent,
            DatasetState datasetState,
            FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology,
            Func<IInstanceDataAsync> instanceDataGetter,
            Func<INetworkData> networkDataGetter,
            UserLevel userLevel,
            Func<IDeviceDataAsync> deviceDataGetter,
            Func<GwtCommunicationControllerAsync> communicationControllerGetter,
            Guid dtmSystemTag)
        {
            // The facade's lambdas read OnlineDataset and OfflineDataset on each call. Both are
            // only assigned further down, so these lambdas must not run before those assignments.
            DeviceModelDefinition = new DeviceModelDefinition(new GwtDependencyImplementationFacade(new DependencyImplementationCore(), () => OnlineDataset.ParameterAccess, () => OfflineDataset.ParameterAccess));
            var dataset = dtmComponent.Dataset;
            // Only a new dataset gets its format id written, inside a transaction closed with
            // CloseTransaction(true); loaded and imported datasets keep the id they have.
            if (datasetState == DatasetState.New)
            {
                dataset.StartTransaction();
                dataset.FormatId = new Guid("ffb42ced-3697-4989-9b47-8cf156137277");
                dataset.CloseTransaction(true);
            }

            EventAggregator = new EventAggregator();
            GwtEventAggregator = new GwtEventAggregator();

            // Both datasets exist before any communication object is built, since the objects
            // below are given one or both of them.
            OfflineDataset = CreateOfflineDataset(datasetState, DeviceModelDefinition, dataset, dtmComponent.FrameApplication.FrameUi, dtmComponent.Logger);
            ChildList = CreateChildList(datasetState, newChildTopology, dataset);
            OnlineDataset = new OnlineDataset(DeviceModelDefinition);
            // The online dataset has no load step, so its rules are enabled and run straight after
            // construction.
            OnlineDataset.EnableRules(EnableRulesFlags.Enable | EnableRulesFlags.ExecuteAll);

            IBusMappings busMappings = new BusMappings();
            var busMappingModel = new BusMappingModel(busMappings);
            ((BusMappingModelBase)busMappingModel).SetupBusMapping();

            var deviceTypeTester = new DeviceTypeTesterAsync(dtmComponent, EventAggregator, OfflineDataset, OnlineDataset, busMappingModel);
            DeviceCommunication = new GwtDeviceCommunication(dtmComponent, GwtEventAggregator, OnlineDataset, busMappingModel);
            DtmProxyProvider = new DtmProxyProvider(dtmComponent.FrameApplication.Topology);

            // Kept as a concrete local, like childCommunication below, so the same instance can be
            // passed to the Modbus controller as a sub-controller while the property exposes only
            // the interface.
            var internalCommunication = new GwtInternalCommunication2(EventAggregator);
            InternalCommunication = internalCommunication;

            var childCommunication = new GwtChildCommunication(dtmComponent.Logger, dtmComponent.RuntimeInformation, OnlineDataset, DeviceCommunication, EventAggregator,
                DtmProxyProvider);
            ChildCommunication = childCommunication;

            // The address lambda runs only when the controller asks for it, so it sees the current
            // network data. networkDataGetter returns the NetworkData facade, which
            // DeviceModelAsync assigns after this method returns.
            ModbusCommunicationController = new ModbusCommunicationController(() => GetAddress(networkDataGetter),
                                                                              dtmSystemTag, dtmComponent, new ISubCommunicationController<IModbusCommunication>[] { internalCommunication, childCommunication },
                                                                              deviceTypeTester);

            // One locking service is shared by the sync service and the message handler factory.
            ILockingService<Cynorix.Communication.Modbus.ModbusTransactionRequest, Cynorix.Communication.Modbus.ModbusTransactionResponse> lockingService = new GwtLockingService(busMappings,
                                                                                                                                                                        InternalCommunication, EventAggregator,
                                                                                                                                                                        OnlineDataset, dtmComponent.Logger);
            SyncService = new GwtSyncService(dtmComponent, EventAggregator, DeviceCommunication, lockingService, OnlineDataset, OfflineDataset, InternalCommunication);
            ModbusTableExporter = new ModbusTableExporter(dtmComponent, busMappings, DeviceModelDefinition, OfflineDataset, DtmProxyProvider);
            IIdentificationDataService identificationDataService = new IdentificationDataService();
            IResourceProvider resourceProvider = new ResourceProvider();
            ICyclicUpdatesController cyclicUpdatesController = new CyclicUpdatesControllerAsync(new GwtOnlineDataUpdateService(InternalCommunication, DeviceCommunication, EventAggregator, dtmComponent.Logger));
            // The getters for instance data, network data, device data and the communication
            // controller are passed on unchanged, so the factory also reads those facades only
            // when it calls them.
            MessageHandlerFactory = new GwtMessageHandlerFactory(instanceDataGetter, dtmComponent, OfflineDataset, SyncService, EventAggregator, InternalCommunication, identificationDataService, resourceProvider,  DeviceCommunication, OnlineDataset, networkDataGetter,  cyclicUpdatesController,  userLevel, lockingService, deviceDataGetter, communicationControllerGetter);
        }

        /// <summary>
        /// Checks only the first active protocol, and any protocol other than Modbus TCP yields
        /// address 0.0.0.0. For Modbus TCP it takes the first device address of that protocol's
        /// address info, which must be a DeviceAddress&lt;ModbusDeviceTcpAddress&gt; or the cast
        /// throws. An empty address list makes First throw InvalidOperationException.
        /// </summary>
        static ModbusDeviceTcpAddress GetAddress(Func<INetworkData> networkDataGetter)
        {
            var networkData = networkDataGetter.Invoke();
            if (networkData.ActiveProtocols[0].ProtocolId != Fdt.Modbus.ModbusTCPInfo.ProtocolId)
            {
                return new ModbusDeviceTcpAddress("0.0.0.0");
            }
            return ((DeviceAddress<ModbusDeviceTcpAddress>)networkData.GetAddressInfo(Fdt.Modbus.ModbusTCPInfo.ProtocolId).DeviceAddresses.First()).ProtocolSpecificDeviceAddress;
        }

        /// <summary>
        /// Returns an already completed task; neither argument is used.
        /// </summary>
        public Task ReleaseAsync(Boolean deleteInstance, IProgress<ProgressInfo> progress)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads the stored child list from the dataset. Only an import with a non-null topology
        /// maps that topology onto it and saves the result; in any other case the stored list is
        /// returned unchanged.
        /// </summary>
        static ChildList<CanOpenDeviceAddress, ChildDtmInfo<CanOpenDeviceAddress>> CreateChildList(DatasetState datasetState, FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology, Fdt.Frame.Storage.IDataset dataset)
        {
            var childList = new ChildList<CanOpenDeviceAddress, ChildDtmInfo<CanOpenDeviceAddress>>(dataset);
            childList.Load();

            if (datasetState == DatasetState.Import && newChildTopology != null)
            {
                childList.Map(newChildTopology);
                childList.SaveWithTransaction();
            }

            return childList;
        }

        /// <summary>
        /// Adds the sync flag parameter and sets property 1 on the IPv4 address and TCP port before
        /// saving or loading, so new and loaded datasets both get them. A new dataset saves these
        /// defaults. Any other dataset is loaded, adjusted and saved back, so the adjustments
        /// persist.
        /// </summary>
        static OfflineDataset CreateOfflineDataset(DatasetState datasetState, IDeviceModelDefinition deviceModelDefinition, Fdt.Frame.Storage.IDataset dataset, IFrameUiAsync frameUi, IDtmLogger dtmLogger)
        {
            var offlineDataset = new OfflineDataset(deviceModelDefinition);

            offlineDataset.AddBoolParameter(OfflineDataIsInSyncParameterId, EmptyToken, false, EmptyToken, false);

            var access = offlineDataset.ParameterAccess;
            access.SetParameterProperty(nameof(ParameterIds.IPv4Address), 1, true);
            access.SetParameterProperty(nameof(ParameterIds.TCPPort), 1, true);

            if (datasetState == DatasetState.New)
            {
                offlineDataset.Save(dataset, true);
            }
            else
            {
                offlineDataset.Load(dataset);
                // The stored order number is replaced with the value from the resources, whatever
                // it was.
                access.SetParameterValue(nameof(ParameterIds.OrderNumber), BusinessLogicResources.OrderNumber_Value);

                //Act20cGwt1 Does not understand Signed/Unsigned format, Inform user
                if (access.GetParameterValue<Int32>(nameof(ParameterIds.ModbusProcessValueDataFormat)) == 1)
                {
                    // A stored format of 1 becomes 0 and is saved below. The message task is not
                    // awaited, so loading goes on without waiting for the user.
                    access.SetParameterValue(nameof(ParameterIds.ModbusProcessValueDataFormat), 0);
                    NotifyUserAboutChangedDataFormat(frameUi).FireAndForget(dtmLogger);
                }
                
                offlineDataset.Save(dataset, true);
            }

            // The rules start switched off; running them all once sets what depends on the values.
            offlineDataset.EnableRules(EnableRulesFlags.Enable | EnableRulesFlags.ExecuteAll);
            return offlineDataset;
        }

        /// <summary>
        /// Returns a completed task when frameUi is null or the call yields null, so FireAndForget
        /// always receives a task.
        /// </summary>
        static Task NotifyUserAboutChangedDataFormat(IFrameUiAsync frameUi)
        {
            return frameUi?.ShowMessageBoxAsync(BusinessLogicResources.InfoMessage_DataFormatChangedOffline_Message,
                                                BusinessLogicResources.InfoMessage_DataFormatChangedDevice_Caption,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Information) ?? Task.CompletedTask;
        }
    }
}
