/*
 * Implements a device model that builds its parts from a Unity container it owns. CreateResources
 * first runs the base step and then ConfigureContainer. ConfigureContainer registers the DTM
 * component and this model, plus default implementations for any type that is not registered yet,
 * so a derived model can map its own types first. Each Create override then takes its object from
 * the factory, which is resolved lazily from the container. That factory therefore has to be
 * registered before any of those methods runs. Release disposes the container, and the singletons
 * it holds, only when the instance is deleted.
 */
namespace Telsarel.Dtm.Common.BusinessLogic
{
    using Communication;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.Network;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.Parameter.Model;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO.Packaging;
    using System.Windows;
    using DtmManagerCommunication = SydaRio.DtmManager.Communication;
    using EMDTMCEPara = SydaRio.DtmManager.ParameterExposure;
    using SydaRio.DtmManager.ParameterExposure;
    using Model;
    using Unity; using Unity.Lifetime; using Unity.Injection;
    using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

    /// <summary>
    /// The base implementation of the <see cref="DeviceModel"/> interface.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "The Frame will not dispose the DTM anyway.")]
    public abstract class DeviceModelBase : SydaRio.DtmManager.FdtIntegration.DeviceModelBase
    {
        /// <summary>
        /// Resolved on first access to DeviceModelFactory and cached for the model's lifetime.
        /// Deferring the lookup means the factory is looked up only after ConfigureContainer has
        /// registered it.
        /// </summary>
        private readonly Lazy<IDeviceModelFactory> _deviceModelFactory;
        private ICyclicUpdatesController _cyclicUpdatesController;
        /// <summary>
        /// Assigned in CreateParameterExposureObjects and used by InitializeFunctionInfo, which
        /// needs that method to have run first or it dereferences null.
        /// </summary>
        private IFunctionController _functionController = null;
        /// <summary>
        /// Owned by this model; every registration below lives in it, and Release disposes it when
        /// the instance is deleted.
        /// </summary>
        private readonly IUnityContainer _container = new UnityContainer();

        protected DeviceModelBase()
        {
            var uriSchemePack = PackUriHelper.UriSchemePack;
            Application app = Application.Current;

            _deviceModelFactory = new Lazy<IDeviceModelFactory>(() => Container.Resolve<IDeviceModelFactory>());
        }

        protected IUnityContainer Container => _container;

        /// <summary>
        /// Virtual, so a derived model can supply a factory other than the one resolved from the
        /// container.
        /// </summary>
        protected virtual IDeviceModelFactory DeviceModelFactory => _deviceModelFactory.Value;

        /// <summary>
        /// [Intentionally not documented]
        /// Changes the communication provider.
        /// </summary>
        public void ChangeCommunicationProvider(DtmManagerCommunication.ICommunicationProvider communicationProvider)
        {
            // Replaces the provider held by the base model with the given one.
            SetCommunicationProvider(communicationProvider);
        }

        /// <summary>
        /// Configures the Unity container and loads all neccessary types.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Objects are disposed by the container.")]
        protected virtual void ConfigureContainer()
        {
            // These two are registered unconditionally, so a later call replaces any earlier
            // instance registration for these types.
            Container.RegisterInstance(DtmComponent);
            Container.RegisterInstance(DtmComponent.DtmOperation);
            // The model is registered under the integration library's base type too, so classes
            // asking for either type get this same instance. A derived class that registers its
            // own mapping before calling this method keeps it.
            Container.RegisterInstanceIfNotYetRegistered<SydaRio.DtmManager.FdtIntegration.DeviceModelBase>(this, new ContainerControlledLifetimeManager());
            // The message handlers, data and reporting classes of this assembly take this model as its own type.
            Container.RegisterInstanceIfNotYetRegistered<DeviceModelBase>(this, new ContainerControlledLifetimeManager());
            // A container-controlled lifetime gives one shared instance per container. Types
            // registered without one, such as IHardwareInformation, get a new instance on each
            // resolve.
            Container.RegisterTypeIfNotYetRegistered<IMessageHandlerFactory, MessageHandlerFactoryBase>(new ContainerControlledLifetimeManager());
            Container.RegisterTypeIfNotYetRegistered<UserInterfaceConnector, UserInterfaceConnector>(new ContainerControlledLifetimeManager());
            Container.RegisterTypeIfNotYetRegistered<IHardwareInformation, HardwareInformation>();
            // The bus mapping defaults to the Modbus model.
            Container.RegisterTypeIfNotYetRegistered<DtmManagerCommunication.BusMappingModelBase, Modbus.ModbusBusMappingModel>();
            Container.RegisterTypeIfNotYetRegistered<DtmManagerCommunication.OnlineOperationBase, OnlineOperation>();
            Container.RegisterTypeIfNotYetRegistered<IDeviceCommunication, DeviceCommunication>(new ContainerControlledLifetimeManager());
            Container.RegisterTypeIfNotYetRegistered<IComparison, Comparison>();
            Container.RegisterTypeIfNotYetRegistered<Cynorix.Dtm.IReporting, Reporting>();
            Container.RegisterTypeIfNotYetRegistered<OfflineParameterModel, OfflineDataset>();
            Container.RegisterTypeIfNotYetRegistered<OnlineParameterModel, OnlineDataset>();
            // The function controller takes the component's function list, the open-UI check, the communication
            // state and the user level, which the container cannot supply itself.
            if (!Container.IsRegistered<IFunctionController>())
                Container.RegisterFactory<IFunctionController>(c => new FunctionControllerBase(
                    DtmComponent.Functions,
                    functionId => c.Resolve<UserInterfaceConnector>().HasUiFunctionExecuted(functionId),
                    c.Resolve<IDeviceModelDefinition>(),
                    () => c.Resolve<DtmManagerCommunication.CommunicationProviderBase>().IsDtmOnline() ? CommunicationState.Running : CommunicationState.Stopped,
                    c.Resolve<IEventAggregator>(),
                    DtmComponent.RuntimeInformation.UserInfo.Level), new ContainerControlledLifetimeManager());
            // The cyclic updates controller, sync service and event aggregator are singletons. The
            // sync service and other consumers resolved from this container therefore share one
            // pause state and one event source.
            Container.RegisterTypeIfNotYetRegistered<ICyclicUpdatesController, CyclicUpdatesController>(new ContainerControlledLifetimeManager());
            // This is the registration the lazy DeviceModelFactory resolves on first use.
            Container.RegisterTypeIfNotYetRegistered<IDeviceModelFactory, DeviceModelFactoryBase>(new ContainerControlledLifetimeManager());
            Container.RegisterTypeIfNotYetRegistered<ISyncService, SyncService>(new ContainerControlledLifetimeManager());
            Container.RegisterTypeIfNotYetRegistered<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Creates all the communication objects.
        /// </summary>
        protected override void CreateCommunicationObjects()
        {
            SetNetworkData(DeviceModelFactory.CreateNetworkData());
            SetCommunicationProvider(DeviceModelFactory.CreateCommunicationProvider());
            SetCommunicationController(DeviceModelFactory.CreateCommunicationProvider());
            SetBusMappingModel(DeviceModelFactory.CreateBusMappingModel());

            var onlineOp = DeviceModelFactory.CreateOnlineOperation();
            SetOnlineOperations(onlineOp);
        }

        /// <summary>
        /// Creates the offline dataset.
        /// </summary>
        protected override void CreateOfflineDataset()
        {
            SetOfflineDataset(DeviceModelFactory.CreateOfflineDataSet());
        }

        /// <summary>
        /// Creates the online dataset.
        /// </summary>
        protected override void CreateOnlineDataset()
        {
            SetOnlineDataset(DeviceModelFactory.CreateOnlineDataSet());
        }

        /// <summary>
        /// Creates the parameter exposure components.
        /// </summary>
        protected override void CreateParameterExposureObjects()
        {
            SetHardwareInformation(DeviceModelFactory.CreateHardwareInformation());

            var theDeviceData = DeviceModelFactory.CreateDeviceData();
            SetDeviceData(theDeviceData);

            var theIinstanceData = DeviceModelFactory.CreateInstanceData();
            SetInstanceData(theIinstanceData);

            SetReporting(DeviceModelFactory.CreateReporting());
            SetComparison(DeviceModelFactory.CreateComparison());

            // Kept in the field for InitializeFunctionInfo, which calls UpdateFunctions on it.
            _functionController = DeviceModelFactory.CreateFunctionController();
        }

        /// <summary>
        /// Creates the port.
        /// </summary>
        protected override void CreatePorts()
        {
            SetPorts(DeviceModelFactory.CreatePorts());
        }

        /// <summary>
        /// Creates the resources.
        /// </summary>
        protected override void CreateResources()
        {
            // The container is configured only after the base resources exist. The factory is
            // resolvable from this point on, so the Create methods that use DeviceModelFactory
            // depend on this step having run.
            base.CreateResources();
            ConfigureContainer();
        }

        /// <summary>
        /// Creates the user interface adapter.
        /// </summary>
        protected override void CreateUiAdapter()
        {
            SetUserInterfaceAdapter(DeviceModelFactory.CreateUserInterfaceConnector());
        }

        protected override void InitializeFunctionInfo()
        {
            // Relies on _functionController from CreateParameterExposureObjects.
            _functionController.UpdateFunctions();
        }

        /// <summary>
        /// Releases the object.
        /// </summary>
        /// <param name="deleteInstance"><c>true</c> if the instance has to be deleted; otherwise, <c>false</c>.</param>
        protected override void Release(bool deleteInstance)
        {
            // Disposing the container also disposes the container-controlled instances it created.
            // Without deletion the container stays intact.
            if (deleteInstance)
            {
                Container.Dispose();
            }

            // The base release runs after the container has been disposed.
            base.Release(deleteInstance);
        }
    }
}
