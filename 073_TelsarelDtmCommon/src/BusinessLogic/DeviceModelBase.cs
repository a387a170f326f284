namespace Telsarel.Dtm.Common.BusinessLogic
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO.Packaging;
    using System.Windows;

    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.DataAccess;
    using Cynorix.Dtm.Frame;
    using Cynorix.Dtm.Network;

    using Microsoft.Practices.Unity;

    using SydaRio.DtmManager.Communication;

    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

    /// <summary>
    /// The container owns disposable registrations and is only disposed in Release when the
    /// instance is deleted.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "The Frame will not dispose the DTM anyway.")]
    public abstract class DeviceModelBase : SydaRio.DtmManager.FdtIntegration.DeviceModelBase
    {
        /// <summary>
        /// Each driver instance has its own container, so registrations of one device never leak
        /// into another.
        /// </summary>
        private readonly IUnityContainer _container = new UnityContainer();
        private readonly Lazy<IDeviceModelFactory> _deviceModelFactory;

        private IFunctionController _functionController;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceModelBase"/> class.
        /// </summary>
        protected DeviceModelBase()
        {
            // This touches some internal stuff which is critical for the pack scheme registration. Needed by container.
            // Do not remove! See method http://referencesource.microsoft.com/#WindowsBase/Base/System/IO/Packaging/PackUriHelper.cs#780041f4950d6fad
            var init = PackUriHelper.UriSchemePack;

            // Reading Application.Current is done only for its side effect during construction and
            // must stay before any container use.
            var unused = Application.Current;

            // Deferred so the factory is resolved only after ConfigureContainer has run; resolving
            // earlier would fail or pick the wrong mapping.
            this._deviceModelFactory = new Lazy<IDeviceModelFactory>(() => this.Container.Resolve<IDeviceModelFactory>());
        }

        /// <summary>
        /// Gets the device model factory.
        /// </summary>
        /// <value>
        /// The device model factory.
        /// </value>
        protected virtual IDeviceModelFactory DeviceModelFactory
        {
            get
            {
                return this._deviceModelFactory.Value;
            }
        }

        /// <summary>
        /// Gets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        protected IUnityContainer Container
        {
            get
            {
                return this._container;
            }
        }

        /// <summary>
        /// Configures the container.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Objects are disposed by the container.")]
        protected virtual void ConfigureContainer()
        {
            // register instances which are created by the FDT Frame
            this._container.RegisterInstance(this.DtmComponent);
            // DtmComponent and its DtmOperation are registered unconditionally, so these always
            // override anything registered before.
            this._container.RegisterInstance(this.DtmComponent.DtmOperation);

            // standard resources with if not yet registered in such way that we could override
            this._container.RegisterInstanceIfNotYetRegistered<SydaRio.DtmManager.FdtIntegration.DeviceModelBase>(this, new ContainerControlledLifetimeManager());
            // The "if not yet registered" calls below only fill gaps: a derived class overriding
            // ConfigureContainer must register its own types before calling the base.
            this._container.RegisterTypeIfNotYetRegistered<IMessageHandlerFactory, MessageHandlerFactoryBase>(new ContainerControlledLifetimeManager());
            this._container.RegisterTypeIfNotYetRegistered<UserInterfaceConnector, UserInterfaceConnector>(new ContainerControlledLifetimeManager());
            this._container.RegisterTypeIfNotYetRegistered<Cynorix.Dtm.IHardwareInformation, HardwareInformation>();
            this._container.RegisterTypeIfNotYetRegistered<BusMappingModelBase, BusMappingModel>();

            // No lifetime manager here, so each resolve yields a new OnlineOperation;
            // CreateCommunicationObjects casts the factory result back to this type.
            this._container.RegisterTypeIfNotYetRegistered<OnlineOperation, OnlineOperation>();

            // Container-controlled, so every consumer shares the one communication object for this
            // device.
            this._container.RegisterTypeIfNotYetRegistered<IDeviceCommunication, DeviceCommunication>(new ContainerControlledLifetimeManager());
            this._container.RegisterTypeIfNotYetRegistered<Cynorix.Dtm.IComparison, Comparison>();
            this._container.RegisterTypeIfNotYetRegistered<SydaRio.DtmManager.Parameter.Model.OfflineParameterModel, OfflineDataset>();
            this._container.RegisterTypeIfNotYetRegistered<SydaRio.DtmManager.Parameter.Model.OnlineParameterModel, OnlineDataset>();

            // standard asset resources which are expected to be overriden by device specifics
            this._container.RegisterTypeIfNotYetRegistered<IFunctionController, FunctionControllerBase>(new ContainerControlledLifetimeManager());
            // Must be registered here because DeviceModelFactory resolves it lazily on first use.
            this._container.RegisterTypeIfNotYetRegistered<IDeviceModelFactory, DeviceModelFactoryBase>(new ContainerControlledLifetimeManager());

            // standard resources to be overridden by device specific ones
            this._container.RegisterTypeIfNotYetRegistered<IDeviceData, DeviceData>(new ContainerControlledLifetimeManager());
            this._container.RegisterTypeIfNotYetRegistered<IInstanceData, InstanceData>(new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Instantiates the port collection.
        /// </summary>
        protected override void CreatePorts()
        {
            // Relies on CreateResources having run first, since the factory is resolved from the
            // configured container.
            this.SetPorts(this.DeviceModelFactory.CreatePorts());
        }

        /// <summary>
        /// Creates the resources.
        /// </summary>
        protected override void CreateResources()
        {
            base.CreateResources();

            // Called after the base so frame-created objects such as DtmComponent are available to
            // register.
            this.ConfigureContainer();
        }

        /// <summary>
        /// Creates the user interface adapter.
        /// </summary>
        protected override void CreateUiAdapter()
        {
            this.SetUserInterfaceAdapter(this.DeviceModelFactory.CreateUserInterfaceConnector());
        }

        /// <summary>
        /// Communications objects are created in this method. Derive classes from <see cref="T:SydaRio.DtmManager.FdtIntegration.DeviceModelBase" /> and override
        /// this method to create the correct <see cref="T:SydaRio.DtmManager.Communication.CommunicationObject" /> classes.
        /// The base class creates a <see cref="T:Fdt.Dtm.Network.NetworkData" />, <see cref="T:SydaRio.DtmManager.Communication.BusMappingModelBase" /> and
        /// <see cref="T:SydaRio.DtmManager.Communication.EventBasedOnlineOperations" />.
        /// If further objects are needed, store the objects in a local variable. Then call the CreateCommunicationObjects
        /// method of the base class. At the base class the <see cref="T:DeviceModelBase.Target" /> object is instantiated
        /// and the end model can be connected.
        /// </summary>
        protected override void CreateCommunicationObjects()
        {
            this.SetNetworkData(this.DeviceModelFactory.CreateNetworkData());
            this.SetCommunicationProvider(this.DeviceModelFactory.CreateCommunicationProvider());
            this.SetBusMappingModel(this.DeviceModelFactory.CreateBusMappingModel());

            var onlineOperation = this.DeviceModelFactory.CreateOnlineOperation();
            // The cast throws if a factory returns an IOnlineOperation that is not an
            // OnlineOperation.
            this.SetOnlineOperations((OnlineOperation)onlineOperation);
        }

        /// <summary>
        /// During <see cref="M:Fdt.Dtm.IDevice.Initialize" /> of the Dtm this method is called. The
        /// <see cref="T:SydaRio.DtmManager.FdtIntegration.DeviceModelBase" /> base class instantiates the IHardwareInformation
        /// but you need to override the hardware scan, which runs and read this scan.
        /// The <see cref="T:Fdt.Dtm.DataAccess.IInstanceData" /> and <see cref="T:Fdt.Dtm.DataAccess.IDeviceData" />
        /// are also created. But you have to define your own overloaded methods for mapping the data to the device base model.
        /// </summary>
        protected override void CreateParameterExposureObjects()
        {
            this.SetHardwareInformation(this.DeviceModelFactory.CreateHardwareInformation());

            var instanceData = this.DeviceModelFactory.CreateInstanceData();
            var deviceData = this.DeviceModelFactory.CreateDeviceData();

            this.SetInstanceData(instanceData);
            this.SetDeviceData(deviceData);
            this.SetReporting(this.DeviceModelFactory.CreateReporting());
            this.SetComparison(this.DeviceModelFactory.CreateComparison());
        }

        /// <summary>
        /// This method creates the <see cref="T:SydaRio.DtmManager.Parameter.Model.OfflineParameterModel" />
        /// which represents all parameters of the device and provides a static parameter tree view.
        /// Derive classes from <see cref="T:SydaRio.DtmManager.FdtIntegration.DeviceModelBase" /> and override the method to create an offline
        /// dataset. When offline data is loaded from Project file or a XML file, the data is loaded into the <see cref="T:SydaRio.DtmManager.Parameter.Model.OfflineParameterModel" />.
        /// </summary>
        protected override void CreateOfflineDataset()
        {
            this.SetOfflineDataset(this.DeviceModelFactory.CreateOfflineDataSet());
        }

        /// <summary>
        /// This method creates the <see cref="T:SydaRio.DtmManager.Parameter.Model.OnlineParameterModel" />
        /// which represents all parameters and functions of the device. It should only one instance per device
        /// that provides online access to the device. Internally the actual parameter values are stored in so
        /// called right value providers. There are different dynamic parameter tree views which provide a wrapper
        /// upon this internal data model which is also the online parameter model.
        /// </summary>
        protected override void CreateOnlineDataset()
        {
            this.SetOnlineDataset(this.DeviceModelFactory.CreateOnlineDataSet());
        }

        /// <summary>
        /// Initializes the functions.
        /// </summary>
        protected override void InitializeFunctionInfo()
        {
            this._functionController = this.DeviceModelFactory.CreateFunctionController();
            // The controller is kept in a field so it stays alive after UpdateFunctions has run.
            this._functionController.UpdateFunctions();
        }

        /// <summary>
        /// Releases the specified delete instance.
        /// </summary>
        /// <param name="deleteInstance">if set to <c>true</c> [delete instance].</param>
        protected override void Release(bool deleteInstance)
        {
            if (deleteInstance)
            {
                // The container is disposed only when the instance is deleted, which also disposes
                // its container-controlled objects.
                this.Container.Dispose();
            }

            // Base release runs last so the base sees the container already torn down only on
            // delete.
            base.Release(deleteInstance);
        }
    }
}
