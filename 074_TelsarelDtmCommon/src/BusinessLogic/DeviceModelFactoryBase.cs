using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Network;
using Unity; using Unity.Lifetime; using Unity.Injection;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    ///     Factory which creates components used through the lifecylcle
    ///     and gets registered in the unity container.
    ///     Used to have all components in the application behind interfaces.
    ///     Allows to maintain fixed control flow in one class of the application.
    /// </summary>
    public class DeviceModelFactoryBase : IDeviceModelFactory
    {
        #region Fields

        /// <summary>
        /// All creation goes through this container; each Create method returns whatever the
        /// registrations resolve to at call time.
        /// </summary>
        private readonly IUnityContainer _container;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceModelFactoryBase"/> class.
        /// </summary>
        /// <param name="container">
        ///     The container.
        /// </param>
        public DeviceModelFactoryBase(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the container.
        /// </summary>
        /// <value>The container.</value>
        protected IUnityContainer Container
        {
            get
            {
                return _container;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Creates the bus mapping model.
        /// </summary>
        /// <returns>
        ///     Returns the created bus mapping model.
        /// </returns>
        public virtual BusMappingModelBase CreateBusMappingModel()
        {
            // Resolution alone is not enough: SetupBusMapping runs on every model this factory
            // hands out, so an override that skips the base call also skips the mapping setup.
            var model = _container.Resolve<BusMappingModelBase>();
            model.SetupBusMapping();
            return model;
        }

        /// <summary>
        ///     Creates the communication provider.
        /// </summary>
        /// <returns>
        ///     Returns the created communication provider.
        /// </returns>
        public virtual CommunicationProviderBase CreateCommunicationProvider()
        {
            return _container.Resolve<CommunicationProviderBase>();
        }

        /// <summary>
        ///     Creates the comparison.
        /// </summary>
        /// <returns>
        ///     Returns the created comparison.
        /// </returns>
        public virtual IComparison CreateComparison()
        {
            return _container.Resolve<IComparison>();
        }

        /// <summary>
        ///     Creates the cyclic updates controller.
        /// </summary>
        /// <returns>
        ///     Returns the created cyclic updates controller.
        /// </returns>
        public virtual ICyclicUpdatesController CreateCyclicUpdatesController()
        {
            return _container.Resolve<ICyclicUpdatesController>();
        }

        /// <summary>
        /// Creates the function controller.
        /// </summary>
        /// <returns>
        /// Returns the created function controller.
        /// </returns>
        public IFunctionController CreateFunctionController()
        {
            // This method is not virtual, unlike the other factory methods, so derived factories
            // cannot replace how the function controller is created.
            return _container.Resolve<IFunctionController>();
        }

        /// <summary>
        ///     Creates the hardware information.
        /// </summary>
        /// <returns>
        ///     Returns the created hardware information.
        /// </returns>
        public virtual IHardwareInformation CreateHardwareInformation()
        {
            return _container.Resolve<IHardwareInformation>();
        }

        /// <summary>
        ///     Creates the instance data.
        /// </summary>
        /// <returns>
        ///     Returns the created instance data.
        /// </returns>
        public virtual IInstanceData CreateInstanceData()
        {
            // The concrete InstanceData is resolved rather than IInstanceData, so replacing the
            // implementation means overriding this method, not re-registering the interface.
            return _container.Resolve<InstanceData>();
        }

        /// <summary>
        ///     Creates the device data.
        /// </summary>
        /// <returns>
        ///     Returns the created device data.
        /// </returns>
        public virtual IDeviceData CreateDeviceData()
        {
            // Like instance data, the concrete DeviceData type is resolved, so the interface
            // registration is not consulted here.
            return _container.Resolve<DeviceData>();
        }

        /// <summary>
        ///     Creates the network data.
        /// </summary>
        /// <returns>
        ///     Returns the created network data.
        /// </returns>
        public virtual INetworkData CreateNetworkData()
        {
            // NetworkDataBase is resolved by class; the container must be able to build or map
            // that type.
            return _container.Resolve<NetworkDataBase>();
        }

        /// <summary>
        ///     Creates the offline data set.
        /// </summary>
        /// <returns>
        ///     Returns the created offline data set.
        /// </returns>
        public virtual OfflineParameterModel CreateOfflineDataSet()
        {
            return _container.Resolve<OfflineParameterModel>();
        }

        /// <summary>
        ///     Creates the online data set.
        /// </summary>
        /// <returns>
        ///     Returns the created online data set.
        /// </returns>
        public virtual OnlineParameterModel CreateOnlineDataSet()
        {
            return _container.Resolve<OnlineParameterModel>();
        }

        /// <summary>
        /// Creates the online data update service.
        /// </summary>
        /// <returns>Returns the created online data update service.</returns>
        public virtual IOnlineDataUpdateService CreateOnlineDataUpdateService()
        {
            return _container.Resolve<IOnlineDataUpdateService>();
        }

        /// <summary>
        ///     Creates the online operation.
        /// </summary>
        /// <returns>
        ///     Returns the created online operation.
        /// </returns>
        public virtual IOnlineOperation CreateOnlineOperation()
        {
            // OnlineOperationBase is resolved by class, not by the returned interface.
            return _container.Resolve<OnlineOperationBase>();
        }

        /// <summary>
        ///     Creates the ports.
        /// </summary>
        /// <returns>
        ///     Returns the created ports.
        /// </returns>
        public virtual IPorts CreatePorts()
        {
            // Ports is built with new rather than resolved, so only its operation controller comes
            // from the container and a registered IPorts has no effect.
            return new Communication.Ports(_container.Resolve<Cynorix.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController>(), Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Modal);
        }

        /// <summary>
        ///     Creates the reporting.
        /// </summary>
        /// <returns>
        ///     Returns the created reporting.
        /// </returns>
        public virtual IReporting CreateReporting()
        {
            return _container.Resolve<IReporting>();
        }

        /// <summary>
        ///     Creates the synchronize service.
        /// </summary>
        /// <returns>
        ///     Returns the created synchronize service.
        /// </returns>
        public virtual ISyncService CreateSyncService()
        {
            return _container.Resolve<ISyncService>();
        }

        /// <summary>
        ///     Creates the user interface connector.
        /// </summary>
        /// <returns>
        ///     Returns the created user interface connector.
        /// </returns>
        public virtual UserInterfaceConnector CreateUserInterfaceConnector()
        {
            return _container.Resolve<UserInterfaceConnector>();
        }
        #endregion
    }
}
