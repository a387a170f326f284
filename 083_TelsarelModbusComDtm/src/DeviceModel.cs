/*
 * Sets up the DTM's Modbus TCP child-side components and publishes one communication channel for
 * each bus-protocol category of the active device type. Initialize runs the base setup first, then
 * creates the child communication, sub-topology and scanning objects, which the channel object
 * combines, so those three must exist before it. The constructor gives the base class this DTM's
 * data object and communication controller.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Telsarel.Core.Communications;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.MessageHandlers;
using Telsarel.ModbusCom.Dtm.DataAccess;

namespace Telsarel.ModbusCom.Dtm
{
	/// <summary>
	/// Device model, which instantiates and holds all DTM components
	/// </summary>
	[DtmDeviceModel]
	public class DeviceModel : CoreDeviceModel
	{
		/// <summary>
		/// Initializes all ChildCommunication components
		/// </summary>
		protected override void Initialize(ICoreDeviceModel coreDeviceModel)
		{
			base.Initialize(coreDeviceModel);

			CoreChildCommunication = new CoreModbusTcpChildCommunication(coreDeviceModel);
			CoreChildSubTopology = new CoreModbusTcpChildSubTopology(coreDeviceModel);
			CoreChildScanning = new ChildScanning(coreDeviceModel);
			ChildCommunicationChannel = new ChildCommunicationChannel(CoreChildCommunication, CoreChildSubTopology, CoreChildScanning);
			ChildDtmEvents = new CoreChildDtmEvents(coreDeviceModel);

			ITypeConfiguration deviceTypeInformation = coreDeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(coreDeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);

			var communicationChannels = new List<CommunicationChannelConfiguration>();

			// Categories of any other communication type are skipped; if none match, an empty
			// channel list is still set.
			foreach (var busCategory in deviceTypeInformation.BusCategories.Where(category => category.CommunicationType == BusCategory.CategoryType.BusProtocol))
			{
				// For example, ProtocolName "Modbus" gives "Modbus Ch", passed as both the first
				// and second constructor arguments.
				var channelName = string.Format(CultureInfo.InvariantCulture, "{0} Ch", busCategory.ProtocolName);

				communicationChannels.Add(new CommunicationChannelConfiguration(channelName, channelName, new[] { busCategory }));
			}

			coreDeviceModel.DtmComponent.Channels.SetCommunicationChannels(communicationChannels);

			// Offline function messages are routed to a handler that receives this model.
			FunctionMessageHandlers.Add(FunctionMessage.OfflineMessage, new CoreOfflineUiMessageHandler(this));
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DeviceModel()
			: base(new ModbusComDtmData(), new CoreModbusTcpCommunicationController())
		{
		}
	}
}
