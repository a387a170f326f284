using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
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
        /// GetDefaultView returns the shared default view of the collection, so every conversion
        /// adds another grouping level to that same view. Items need a "Tag" property.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var view = CollectionViewSource.GetDefaultView(value);
            view.GroupDescriptions.Add(new PropertyGroupDescription("Tag", _enumTagToGroupLabelConverter, StringComparison.Ordinal));
            return view;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
