namespace Telsarel.Dtm.Common.BusinessLogic
{
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.DataAccess;
    using Cynorix.Dtm.Network;

    using Microsoft.Practices.Unity;

    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using Telsarel.Dtm.Common.BusinessLogic.Extensions;
    using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

    /// <summary>
    /// The device model base class
    /// </summary>
    public class DeviceModelFactoryBase : IDeviceModelFactory
    {
        /// <summary>
        /// Every Create method resolves from this container. Whether callers get a shared or a
        /// fresh object depends on the registered lifetime, since Unity creates a new instance per
        /// Resolve unless another lifetime is registered. Resolving an unregistered interface
        /// throws a resolution exception.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceModelFactoryBase"/> class.
        /// </summary>
        /// <param name="container">
        /// The container.
        /// </param>
        public DeviceModelFactoryBase(IUnityContainer container)
        {
            // The container is not checked for null here; a null container only fails at the first
            // Create call.
            _container = container;
        }

        /// <summary>
        /// The delegate for <see cref="IDeviceModelFactory.CreatePorts"/> .
        /// Creates the object of Port used by FDT.DTM framework.
        /// </summary>
        /// <returns>Initialised instance of <see cref="IPorts"/> </returns>
        public virtual IPorts CreatePorts()
        {
            // Ports is built directly rather than resolved, so each call creates a new instance
            // with operations executed modally.
            return new Ports(_container.Resolve<IDtmOperationController>(), DtmOperationExecutionType.Modal);
        }

        /// <summary>
        /// Creates the User Value Transferer. The Singleton RuntimeConfiguration DT provide the framework and helper methods to setup
        /// DT's interface and functions used by fdtFramework. Design time controls (dialogs or pages) and online parameterisation
        /// should be handled with esp. UserInterfaceConnector.
        /// </summary>
        /// <returns>Instance of the UserInterfaceConnector</returns>
        public virtual UserInterfaceConnector CreateUserInterfaceConnector()
        {
            return this._container.Resolve<UserInterfaceConnector>();
        }

        /// <summary>
        /// The delegate NetworkData
        /// </summary>
        /// <returns>
        /// instance of <see cref="SydaRio.DtmManager.Communication.NetworkDataBase"/>
        /// </returns>
        public virtual SydaRio.DtmManager.Communication.NetworkDataBase CreateNetworkData()
        {
            // Initialize runs on every call, so a container that returns a shared instance
            // initialises that instance again each time.
            var networkDataObj = _container.Resolve<SydaRio.DtmManager.Communication.NetworkDataBase>();
            networkDataObj.Initialize();
            return networkDataObj;
        }

        /// <summary>
        /// Creates the singleton communication instance used by the DTM during its entire life time. The object supports
        ///  the creation of instances to provide communication instances or API functions to participant
        ///  in the communication. it's a factory for instances of communication channels. Following instances can be
        ///  created:
        ///  - Communication Channels
        ///  - Multiplex / NetworkSelection / MultiChannelMapping of one or more communication instances provided after the method ExecutionSuccessful has been called.
        /// </summary>
        /// <returns>Instance of <see cref="SydaRio.DtmManager.Communication.CommunicationProviderBase"/></returns>
        public virtual SydaRio.DtmManager.Communication.CommunicationProviderBase CreateCommunicationProvider()
        {
            return this._container.Resolve<SydaRio.DtmManager.Communication.CommunicationProviderBase>();
        }

        /// <summary>
        /// Creates the singleton busMappingModel instance so that its wrapper can be accessed from the Modbus DTM App logic.
        /// </summary>
        /// <returns>Implementation of <see cref="SydaRio.DtmManager.Communication.BusMappingModelBase"/></returns>
        public virtual SydaRio.DtmManager.Communication.BusMappingModelBase CreateBusMappingModel()
        {
            // SetupBusMapping runs on every call, so with a shared registration the mapping is set
            // up again each time.
            var busMapping = _container.Resolve<SydaRio.DtmManager.Communication.BusMappingModelBase>();
            busMapping.SetupBusMapping();
            return busMapping;
        }

        /// <summary>
        /// Chapter 6.4 	Corner Stone 2 - Communication
        ///  Connects and disconnects the device. It also Has methods to start and stop the polling service.
        /// </summary>
        /// <returns>instance <see cref="OnlineOperation"/></returns>
        public virtual OnlineOperation CreateOnlineOperation()
        {
            var onlineOperation = _container.Resolve<OnlineOperation>();
            return onlineOperation;
        }

        /// <summary>
        /// Chapter 6.8 	Corner Stone 6 - InstanceData
        /// Provides the DTM hardware information via the implementation of the interface DtmManager.FDT_DTMs.Core.IHardwareInformation (non blocking call when is called
        ///  from fdtFramework).
        /// </summary>
        /// <returns><see cref="IHardwareInformation"/> </returns>
        public virtual IHardwareInformation CreateHardwareInformation()
        {
            var hardwareInformation = this._container.Resolve<IHardwareInformation>();
            return hardwareInformation;
        }

        /// <summary>
        /// Chapter 6.9 	Corner Stone 7 - Update cache data.
        /// This is the update method for the blob cache used by the DTM. A copy of stream stored cache is passed with the method. It is the responsibility of DTM Developer TELSAREL to make use of the cached data to restore them at the next instantiation.
        ///  Note: This method will also called on uploading from DTM store a configuration in a fdtContainer.
        /// </summary>
        /// <returns><see cref="IInstanceData" /> </returns>
        public virtual IInstanceData CreateInstanceData()
        {
            var instanceData = this._container.Resolve<IInstanceData>();
            return instanceData;
        }

        /// <summary>
        /// Chapter 4.8.1 provides the device meta information from the DTM to the FDT framework. The method is called by fdtCONTAINER or the fdtFramework to provide, verify and display the device meta information.
        ///  The meta data provided, should be also displayed in the DTM UI e.g. device images.
        /// </summary>
        /// <returns>Provide DTM device information and methods <see cref="IDeviceData" /> </returns>
        public virtual IDeviceData CreateDeviceData()
        {
            var deviceData = this._container.Resolve<IDeviceData>();
            return deviceData;
        }

        /// <summary>
        /// Chapter 6.11 	Corner Stone 9 - Report
        ///  A report method is called from the fdtFramework to support structured reporting. This report must contain only important information concerning the DTM settings
        /// </summary>
        /// <returns><see cref="IReporting"/></returns>
        public virtual IReporting CreateReporting()
        {
            var reporting = this._container.Resolve<IReporting>();
            return reporting;
        }

        /// <summary>
        /// Chapter 6.7 
        /// This method indicates that the parameters between offline and online parameters are not the same.
        /// If <see cref="IComparison.ExecutionSuccessful"/> is called then the parameters are different else the parameters are the same.
        /// </summary>
        /// <returns><see cref="IComparison"/></returns>
        public virtual IComparison CreateComparison()
        {
            var compare = this._container.Resolve<IComparison>();
            return compare;
        }

        /// <summary>
        /// The delegate for <see cref="IDeviceModelFactory.CreateOfflineDataSet"/>
        /// </summary>
        /// <returns>
        /// Instance of the object <see cref="SydaRio.DtmManager.Parameter.Model.OfflineParameterModel"/>
        /// </returns>
        public virtual SydaRio.DtmManager.Parameter.Model.OfflineParameterModel CreateOfflineDataSet()
        {
            var offlineDataSet = this._container.Resolve<SydaRio.DtmManager.Parameter.Model.OfflineParameterModel>();
            return offlineDataSet;
        }

        /// <summary>
        /// The delegate for <see cref="IDeviceModelFactory.CreateOnlineDataSet"/>
        /// </summary>
        /// <returns>
        /// Instance of the object <see cref="SydaRio.DtmManager.Parameter.Model.OnlineParameterModel"/>
        /// </returns>
        public virtual SydaRio.DtmManager.Parameter.Model.OnlineParameterModel CreateOnlineDataSet()
        {
            var onlineDataSet = this._container.Resolve<SydaRio.DtmManager.Parameter.Model.OnlineParameterModel>();
            return onlineDataSet;
        }

        /// <summary>
        /// Create function controller
        /// </summary>
        /// <returns>Function controller obj</returns>
        public IFunctionController CreateFunctionController()
        {
            // Unlike the other Create methods this one is not virtual, so derived factories cannot
            // override it.
            return this._container.Resolve<IFunctionController>();
        }
    }
}
