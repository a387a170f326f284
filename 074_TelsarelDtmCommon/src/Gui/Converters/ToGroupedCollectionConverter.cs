using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    [ValueConversion(
        sourceType: typeof(IEnumerable),
        targetType: typeof(ICollectionView))]
    public class ToGroupedCollectionConverter : IValueConverter
    {
        private readonly EnumTagToGroupLabelConverter _enumTagToGroupLabelConverter;

        public ToGroupedCollectionConverter()
        {
            _enumTagToGroupLabelConverter = new EnumTagToGroupLabelConverter();
        }

        /// <summary>
        /// GetDefaultView returns the shared default view of the collection, so the "Tag"
        /// grouping is added to that same view only once. Items need a "Tag" property.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var view = CollectionViewSource.GetDefaultView(value);
            if (!view.GroupDescriptions.OfType<PropertyGroupDescription>().Any(g => g.PropertyName == "Tag"))
                view.GroupDescriptions.Add(new PropertyGroupDescription("Tag", _enumTagToGroupLabelConverter, StringComparison.Ordinal));
            return view;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
