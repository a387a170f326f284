/*
 * Sets up the device model. The constructor prepares the shared definitions, ConfigureContainer
 * registers the device-specific implementations in the Unity container, and the dataset overrides
 * adjust display formats after the base class builds each dataset. Most services use
 * ContainerControlledLifetimeManager, so each resolves to one shared instance per container, while
 * the model-definition, dependency, validation and screen-definition types are created anew on
 * every resolve. Both datasets get the same number formats, and only the online one hides
 * OrderNumber. LoadOfflineDataset fills the offline dataset from the frame's stored dataset with
 * rules disabled, and CommandFunctionProvider is attached as the command handler.
 */
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Unity; using Unity.Lifetime; using Unity.Injection;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication.CbxAdapters;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.Modbus;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic
{
    /// <summary>
    /// Basic configuration of a DTM.
    /// </summary>
    [DtmDeviceModel]
    public class DeviceModel : DeviceModelBase
    {
        /// <summary>
        /// The shared definitions setup runs once per DeviceModel instance, before any of the
        /// overrides below.
        /// </summary>
        public DeviceModel()
        {
            Shared.Definitions.Definitions.EnableUriSupportAndLoadRequiredAssemblies();
        }
        /// <summary>
        /// base.ConfigureContainer is called last, after every device-specific registration is in
        /// place.
        /// </summary>
        protected override void ConfigureContainer()
        {
            // Model elements
            Container.RegisterType<IDeviceModelDefinition, Model.DeviceModelDefinition>();
            // Registered without a lifetime manager, so each resolve creates a new instance, as do
            // the next three registrations.
            Container.RegisterType<IDependencyImplementationCore, DependencyImplementationCore>();
            Container.RegisterType<IDependencyImplementationFacade, DependencyImplementationFacade>();
            Container.RegisterType<IValidationImplementationCore, ValidationImplementationCore>();
            Container.RegisterType<IValidationImplementationFacade, ValidationImplementationFacade>();

            // ContainerControlledLifetimeManager makes this registration and the ones that use the
            // same manager below single instances within this container, shared by everything that
            // resolves them.
            Container.RegisterType<NetworkDataBase, CbxModbusNetworkDataProvider>(new ContainerControlledLifetimeManager());
            Container.RegisterType<CommunicationProviderBase, Communication.Act20pPriveLorCommunicationProvider>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IBusMappings, Communication.BusMappings>(new ContainerControlledLifetimeManager());
            // Unlike the registrations around it, this one is transient.
            Container.RegisterType<IScreenDefinitions, Shared.Definitions.ScreenDefinitions>();
            Container.RegisterType<IIdentificationDataService, ParameterExposure.IdentificationDataService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDeviceCommunication, Act20pPriveLorDeviceCommunication>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IModbusByteStreamConverter, Act20pPriveLorModbusByteStreamConverter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<BusMappingModelBase, Communication.Act20pPriveLorBusMappingModel>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IOnlineDataUpdateService, Act20pPriveLorOnlineDataUpdateService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMessageHandlerFactory, Act20pPriveLorMessageHandlerFactory>(new ContainerControlledLifetimeManager());
            Container.RegisterType<UserInterfaceConnector, Act20pPriveLorUserInterfaceConnector>(new ContainerControlledLifetimeManager());
            Container.RegisterType<OnlineOperationBase, Act20pPriveLorOnlineOperation>(new ContainerControlledLifetimeManager());
            // When datasets are created, this factory resolves IDeviceModelDefinition from the
            // same container.
            Container.RegisterType<IDeviceModelFactory, Act20pPriveLorDeviceModelFactory>(new ContainerControlledLifetimeManager());
            Container.RegisterType<Cynorix.Dtm.IReporting, ParameterExposure.Act20pPriveLorReporting>(new ContainerControlledLifetimeManager());
            base.ConfigureContainer();
        }
       
        /// <summary>
        ///     Create with this method the needed dataset. The offline dataset contains all parameters. This provides the actual
        ///     content of the
        ///     Offline DTM and can be changed by the user and then be saved through the FDT frame.
        /// </summary>
        protected override void CreateOfflineDataset()
        {
            // The base call must come first, because it builds OfflineDataset and the parameters
            // below are then adjusted on it; "F3" shows 1.5 as "1.500".
            base.CreateOfflineDataset();
            // Clip the ouput values to 3 decimals
            OfflineDataset.ParameterAccess.SetParameterProperty("OutputLow", ParameterProperty.DisplayFormat, "F3");
            OfflineDataset.ParameterAccess.SetParameterProperty("OutputHigh", ParameterProperty.DisplayFormat, "F3");
            OfflineDataset.ParameterAccess.SetParameterProperty("OutputLowClamp", ParameterProperty.DisplayFormat, "F3");
            OfflineDataset.ParameterAccess.SetParameterProperty("OutputHighClamp", ParameterProperty.DisplayFormat, "F3");

            // Clip the UDTF input and output values to 2 decimals
            OfflineDataset.ParameterAccess.SetParameterProperty("UserDefinedTransferFunctionInputArray", ParameterProperty.DisplayFormat, "F2");
            // "F2" shows 2.5 as "2.50" for both transfer function arrays.
            OfflineDataset.ParameterAccess.SetParameterProperty("UserDefinedTransferFunctionOutputArray", ParameterProperty.DisplayFormat, "F2");
        }

        /// <summary>
        ///     Creates the online dataset.
        /// </summary>
        protected override void CreateOnlineDataset()
        {
            base.CreateOnlineDataset();
            // Clip the ouput values to 3 decimals
            OnlineDataset.ParameterAccess.SetParameterProperty("OutputLow", ParameterProperty.DisplayFormat, "F3");
            OnlineDataset.ParameterAccess.SetParameterProperty("OutputHigh", ParameterProperty.DisplayFormat, "F3");
            OnlineDataset.ParameterAccess.SetParameterProperty("OutputLowClamp", ParameterProperty.DisplayFormat, "F3");
            OnlineDataset.ParameterAccess.SetParameterProperty("OutputHighClamp", ParameterProperty.DisplayFormat, "F3");

            // Clip the UDTF input and output values to 2 decimals
            OnlineDataset.ParameterAccess.SetParameterProperty("UserDefinedTransferFunctionInputArray", ParameterProperty.DisplayFormat, "F2");
            OnlineDataset.ParameterAccess.SetParameterProperty("UserDefinedTransferFunctionOutputArray", ParameterProperty.DisplayFormat, "F2");

            // Only the online dataset hides OrderNumber; the offline one keeps it visible and gets
            // its description set in LoadOfflineDataset.
            OnlineDataset.ParameterAccess.SetParameterProperty("OrderNumber", ParameterProperty.Visible, false);
        }

        protected override void CreateCommandFunctions()
        {
            // A single provider serves all command functions of this model, and it acts only on
            // function id 1.
            SetCommandFunction(new CommandFunctionProvider(this));
        }

        /// <summary>
        /// Load data from DTM file saved by FDT (if exists)
        /// </summary>
        protected override void LoadOfflineDataset()
        {
            // Loading can run before the dataset exists, so the base builder is called directly
            // here; that path does not apply the display formats set in the CreateOfflineDataset
            // override.
            if (OfflineDataset == null)
            {
                base.CreateOfflineDataset();
            }

            // If the base builder still produced no dataset, there is nothing to load into.
            if (OfflineDataset == null)
            {
                return;
            }
            // Rules are switched off before the group loads, so loaded values do not trigger rule
            // processing.
            OfflineDataset.EnableRules(EnableRulesFlags.Disable);

            // get reference to Dataset container.
            var dataset = DtmComponent.Dataset;

            // Call load function for each group.
            foreach (var group in OfflineDataset.GetAllGroups())
            {
                // Each group reads its own values from the frame's dataset container.
                group.Load(dataset);
            }
            ((SydaRio.DtmManager.Parameter.Model.Parameters.Parameter.ParameterCore) OfflineDataset.ParameterAccess.GetParameter("OrderNumber")).SetProperty(ParameterProperty.Description, string.Format(Shared.Resources.InstructionAndOtherMessages.DeviceOrderNumber_Value, "1453210000", "2456850000"));
        }
    }
}
