using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using SydaRio.DtmManager.Communication;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.Modbus;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.TorteVo.BusinessLogic.Communication;
using Telsarel.Dtm.TorteVo.BusinessLogic.Communication.CbxAdapters;
using Telsarel.Dtm.TorteVo.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.BusinessLogic.ParameterExposure;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;

namespace Telsarel.Dtm.TorteVo.BusinessLogic
{
    /// <summary>
    /// The TorteVo device model: the runtime creates it for the device type of the TorteVo catalogue entry
    /// and it joins the TorteVo model, communication (Modbus through the parent CBX) and shared definitions
    /// to the common DTM base; everything not registered here keeps the base's registration.
    /// </summary>
    [DtmDeviceModel]
    public class DeviceModel : DeviceModelBase
    {
        protected override void ConfigureContainer()
        {
            // Model elements
            Container.RegisterType<IDeviceModelDefinition, DeviceModelDefinition>();
            Container.RegisterType<IDependencyImplementationCore, DependencyImplementationCore>();
            Container.RegisterType<IDependencyImplementationFacade, DependencyImplementationFacade>();
            Container.RegisterType<IValidationImplementationCore, ValidationImplementationCore>();
            Container.RegisterType<IValidationImplementationFacade, ValidationImplementationFacade>();
            Container.RegisterType<IScreenDefinitions, Shared.ScreenDefinitions>();

            // Communication: one instance each per DTM
            Container.RegisterType<NetworkDataBase, CbxModbusNetworkDataProvider>(new ContainerControlledLifetimeManager());
            Container.RegisterType<CommunicationProviderBase, TorteVoCommunicationProvider>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IBusMappings, BusMappings>(new ContainerControlledLifetimeManager());
            Container.RegisterType<BusMappingModelBase, TorteVoBusMappingModel>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IModbusByteStreamConverter, TorteVoModbusByteStreamConverter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceCommunication, TorteVoDeviceCommunication>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IIdentificationDataService, Shared.IdentificationDataService>(new ContainerControlledLifetimeManager());

            // Online values are polled once a second while a page is registered for updates.
            Container.RegisterType<IOnlineDataUpdateService, OnlineDataUpdateService>(new ContainerControlledLifetimeManager(),
                new InjectionConstructor(typeof(DeviceModelBase), typeof(IDeviceCommunication), 1000, typeof(Common.BusinessLogic.Model.IEventAggregator), typeof(CommunicationProviderBase)));
            Container.RegisterType<IMessageHandlerFactory, TorteVoMessageHandlerFactory>(new ContainerControlledLifetimeManager());

            // Last, so the base only adds what is not registered above.
            base.ConfigureContainer();
        }

        /// <summary>
        /// TorteVo offers no command functions: resetting to factory defaults is a UI function of its own.
        /// </summary>
        protected override void CreateCommandFunctions()
        {
        }
    }
}
