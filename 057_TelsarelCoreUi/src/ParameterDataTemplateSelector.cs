/*
 * Selects the editing template for a parameter from its data type, and falls back to a read-only
 * view for null items, for items flagged DisplayAsReadOnly and for types the switch does not list.
 */
using System.Windows;
using System.Windows.Controls;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui
{
	/// <summary>
	/// Provides the DataTemplate for the shown CoreDataProperty
	/// </summary>
	public class ParameterDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate TextTemplate { get; set; }
		public DataTemplate NumberTemplate { get; set; }
		public DataTemplate EnumeratorTemplate { get; set; }
		public DataTemplate ReadOnlyTemplate { get; set; }
		public DataTemplate BitmapTemplate { get; set; }
		public DataTemplate ChoiceTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var dataItem = (CoreDataProperty)item;

			// The read-only check runs before the type switch, so a read-only number still gets
			// ReadOnlyTemplate.
			if (dataItem == null || dataItem.DataItem.DisplayAsReadOnly)
			{
				return ReadOnlyTemplate;
			}
			switch (dataItem.DataItem.DatatypeInfo)
			{
				case Shared.DataTypeInfo.Unknown:
					return TextTemplate;
				case Shared.DataTypeInfo.SignedNativeWord:
					return NumberTemplate;
				case Shared.DataTypeInfo.Enumerator:
					// An enumeration with exactly two entries is shown as a two-way choice, and
					// one, three or more entries use the general enumerator template.
					if (dataItem.EnumInfo.CoreEnumEntries.Count == 2)
					{
						return ChoiceTemplate;
					}
					return EnumeratorTemplate;
				case Shared.DataTypeInfo.BitMap:
					return BitmapTemplate;
				default:
					return ReadOnlyTemplate;
			}
		}
	}
}
