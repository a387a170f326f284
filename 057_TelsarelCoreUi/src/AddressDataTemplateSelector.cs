/*
 * Picks the WPF data template for a device address row from its address type, using three
 * templates assigned from markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telsarel.Core.DataAccess;

namespace Telsarel.Core.Ui
{
	public class AddressDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate TextTemplate { get; set; }
		public DataTemplate ListTemplate { get; set; }
		public DataTemplate IpAddressTemplate { get; set; }

		public AddressDataTemplateSelector()
			: base()
		{

		}
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// A direct cast, so a non-null item of any other type throws here, while a null item
			// skips the switch and gets TextTemplate.
			var dataItem = (DeviceAddressDetail)item;

			if (dataItem != null)
			{
				switch (dataItem.AddressTypeInfo)
				{
					case AddressDataTypeInfo.Number:
					case AddressDataTypeInfo.String:
						return TextTemplate;
					case AddressDataTypeInfo.List:
						return ListTemplate;
					case AddressDataTypeInfo.IpAddress:
						return IpAddressTemplate;
					// Number, String and any unlisted type all share TextTemplate.
					default:
						return TextTemplate;
				}
			}
			return TextTemplate;
		}
	}
}
