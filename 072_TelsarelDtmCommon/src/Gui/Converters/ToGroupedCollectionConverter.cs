using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Telsarel.Dtm.Common.Gui.Converters
{
	/// <summary>
	///    Converts a collection to a view that is grouped by the localized group text of its tags.
	/// </summary>
	[ValueConversion(typeof(IEnumerable), typeof(ICollectionView))]
	public class ToGroupedCollectionConverter : IValueConverter
	{
		#region Fields

		private readonly EnumTagToGroupLabelConverter _enumTagToGroupLabelConverter;

		#endregion

		#region Constructors

		public ToGroupedCollectionConverter()
		{
			this._enumTagToGroupLabelConverter = new EnumTagToGroupLabelConverter();
		}

		#endregion

		#region Interface: IValueConverter

		/// <see cref="IValueConverter.Convert"/>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// GetDefaultView returns the same shared view for the same collection, so the group
			// description is added only when that view is not yet grouped by Tag; a null value
			// gives a null view, and the next line then throws.
			var viewSource = CollectionViewSource.GetDefaultView(value);
			// Items are grouped by their Tag property, mapped through the group label converter;
			// the ordinal comparison treats labels differing only in case as separate groups.
			if (!viewSource.GroupDescriptions.OfType<PropertyGroupDescription>().Any(d => d.PropertyName == "Tag"))
				viewSource.GroupDescriptions.Add(new PropertyGroupDescription(
					"Tag", this._enumTagToGroupLabelConverter, StringComparison.Ordinal));
			return viewSource;
		}

		/// <see cref="IValueConverter.ConvertBack"/>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}


		#endregion
	}
}
