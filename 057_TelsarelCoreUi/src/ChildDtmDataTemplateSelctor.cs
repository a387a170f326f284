/*
 * Supplies the data template for a child DTM entry, and every path through SelectTemplate returns
 * ModbusDeviceTcpAddressTemplate, whether or not the item's device address is a
 * ModbusDeviceTcpAddress.
 */
using System.Windows;
using System.Windows.Controls;
using Cynorix.Dtm.Network.Modbus;
using Telsarel.Core.Interfaces;

namespace Telsarel.Core.Ui
{
	public class ChildDtmDataTemplateSelctor : DataTemplateSelector
	{
		public DataTemplate ModbusDeviceTcpAddressTemplate { get; set; }

		public ChildDtmDataTemplateSelctor()
			: base()
		{

		}
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// A null item goes straight to the last return, and a non-null item of another type
			// throws on this cast.
			var dataItem = (CoreChildDtmInfo)item;

			if (dataItem != null)
			{
				var deviceAddress = dataItem.DeviceAddress;
				if (deviceAddress != null)
				{
					var addressType = deviceAddress as ModbusDeviceTcpAddress;
					if (addressType != null)
					{
						return ModbusDeviceTcpAddressTemplate;
					}
				}
				return ModbusDeviceTcpAddressTemplate;
			}
			return ModbusDeviceTcpAddressTemplate;
		}
	}
}
