/*
 * Sets up a gateway DTM device model: the constructor hands a data object and a bus communication
 * object to the base class, and Initialize later wires up the child-side components. Initialize
 * creates network data, child communication, sub-topology, scanning, message and event objects
 * from the core model. It then combines the communication, topology and scanning objects into one
 * channel. It registers four communication channels per child-device bus category of the active
 * device type, and adds a monitor-page message handler.
 */
namespace Telsarel.HartMasterGtwDtm.Dtm
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Fdt;
    using Cynorix.Dtm.CommonComponent.Contract.Configuration;
    using Cynorix.Dtm.CommonComponent.Contract.Topology;
    using Cynorix.Dtm.Network;
    using Telsarel.Core.Communications;
    using Telsarel.Core.DataAccess.Interfaces;
    using Telsarel.Core.Implementations;
    using Telsarel.Core.Interfaces;
    using Telsarel.HartMasterGtw.Dtm.DataAccess;

    /// <summary>
    /// The Dtm Device Model class.
    /// </summary>
    [DtmDeviceModel]
    public class DeviceModel : CoreDeviceModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceModel" /> class.
        /// </summary>
        public DeviceModel()
            : base(new HartMasterGtwData(), new CoreURSystemBusCommunication())
        {
            // Empty DtmDeviceModel: needed for initialization of the DTM parameter classes
        }

        /// <summary>
        /// Initialize all the DtmDeviceModel's with specific DTM related objects. This method is always called after the
        /// initialization of the parameter classes.
        /// </summary>
        /// <param name="coreDeviceModel">The core device model.</param>
        protected override void Initialize(ICoreDeviceModel coreDeviceModel)
        {
            this.NetworkData = new NetworkData(coreDeviceModel);
            this.CoreChildCommunication = new CoreGatewayHartUrSystemBusChildCommunication(coreDeviceModel);
            this.CoreChildSubTopology = new ChildSubTopology(coreDeviceModel);
            this.CoreChildScanning = new ChildScanning(coreDeviceModel);
            // The channel takes the three objects assigned just above, so those assignments must
            // come first.
            this.ChildCommunicationChannel = new ChildCommunicationChannel(this.CoreChildCommunication, this.CoreChildSubTopology, this.CoreChildScanning);
            this.DtmMessageConnector = new DtmMessageConnector(coreDeviceModel);
            this.ChildCommunicationChannel.UseSequentialCommunication = true;
            this.ChildDtmEvents = new CoreChildDtmEvents(coreDeviceModel);

            ITypeConfiguration devType = coreDeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(coreDeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);
            List<CommunicationChannelConfiguration> channels = new List<CommunicationChannelConfiguration>();
            // Only child-device categories get channels; other categories of the device type are
            // skipped.
            IEnumerable<BusCategory> hartBussesCats = devType.BusCategories.Where((category) => category.CommunicationType == BusCategory.CategoryType.ChildDeviceCategory);
            foreach (BusCategory busCat in hartBussesCats)
            {
                // Runs i from 0 to 3 inclusive, so four channels per category; for a protocol name
                // P this gives "P Ch 0" through "P Ch 3".
                for (int i = 0; i <= 3; i++)
                {
                    // Invariant culture keeps the number formatting independent of the machine
                    // locale; the same string is passed as both of the first two constructor
                    // arguments.
                    string channelName = string.Format(CultureInfo.InvariantCulture, "{0} Ch {1}", busCat.ProtocolName, i);
                    channels.Add(new CommunicationChannelConfiguration(channelName, channelName, new BusCategory[] { busCat }));
                }
            }

            // With no child-device categories, an empty list is passed here.
            coreDeviceModel.DtmComponent.Channels.SetCommunicationChannels(channels);
            this.FunctionMessageHandlers.Add(HartMasterGtwConstant.HartDeviceMonitorPageFunctionId, new HartDeviceDataMonitorMessageUiHandler(this));
        }
    }
}
