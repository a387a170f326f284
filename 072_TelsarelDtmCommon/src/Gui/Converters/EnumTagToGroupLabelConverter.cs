using System;
using System.Globalization;
using System.Windows.Data;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    /// <summary>
    /// Gives the group label of an item's tag (see <see cref="ToGroupedCollectionConverter"/>): the
    /// tag's text, or an empty label for an item without a tag.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumTagToGroupLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : System.Convert.ToString(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
