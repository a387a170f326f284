/*
 * Builds the coupler's device model by handing a data object and a ModbusCouplerCommunication to
 * the core base class. Initialize first runs the base setup and then creates the network data and
 * the child components. The child communication, sub-topology and scanning objects are bundled
 * into one child communication channel. It then declares one communication channel for each
 * device-implementation-specific bus category of the active device type and registers a handler
 * for the module-parameterize function action.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.Network;

using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;
using Telsarel.ModbusCouplerGtw.Dtm.MessageHandlers;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    [DtmDeviceModel]
    public class DeviceModel : CoreDeviceModel
    {
        #region Constructor

        public DeviceModel() : base(
             new ModbusCouplerGtwData(),
             new ModbusCouplerCommunication())
        { }

        #endregion

        protected override void Initialize(ICoreDeviceModel coreDeviceModel)
        {
            base.Initialize(coreDeviceModel);

            NetworkData = new NetworkData(coreDeviceModel);

            CoreChildCommunication = new ModbusCouplerGatewaySystemBusModTcpChildCommunication(coreDeviceModel);
            CoreChildSubTopology = new CoreSystemBusChildSubTopology(coreDeviceModel);
            CoreChildScanning = new ChildScanning(coreDeviceModel);

            // The three child components must be assigned before this point, because the channel
            // is built from their current values.
            ChildCommunicationChannel = new ChildCommunicationChannel(
                CoreChildCommunication,
                CoreChildSubTopology,
                CoreChildScanning);
            
            ChildDtmEvents = new CoreChildDtmEvents(coreDeviceModel);

            // The bus categories come from the runtime configuration of whichever device type is
            // currently active.
            ITypeConfiguration deviceSpecificConfiguration = coreDeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(coreDeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);

            List<CommunicationChannelConfiguration> lChannelConfigurations = new();
            foreach (BusCategory category in deviceSpecificConfiguration.BusCategories.Where(category => category.CommunicationType == BusCategory.CategoryType.DeviceImplementationSpecific))
            {
                // For a protocol name "P", the channel context is "P Ch", and that same string is
                // passed as both of the first two constructor arguments.
                string channelContext = string.Format(CultureInfo.InvariantCulture, "{0} Ch", category.ProtocolName);
                lChannelConfigurations.Add(new CommunicationChannelConfiguration(channelContext, channelContext, new[] { category }));
            }
            // The list is empty when no category has the DeviceImplementationSpecific
            // communication type.
            coreDeviceModel.DtmComponent.Channels.SetCommunicationChannels(lChannelConfigurations);

            // The handler is keyed by the action's integer value and receives this model.
            FunctionMessageHandlers.Add((int)FdtAction.ComXferSetParameterMcgwModuleParameterize, new ModuleParameterizeUiMessageHandler(this));
        }
    }
}
