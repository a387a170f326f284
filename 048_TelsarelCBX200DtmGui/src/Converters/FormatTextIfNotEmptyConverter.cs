using System;
using System.Globalization;
using System.Windows.Data;

namespace Telsarel.CBX200.Dtm.Gui.Converters
{
    /// <summary>
    /// Format a string if it is not null, empty or contains whitespaces only. An empty string ("") will be returned in all other cases.
    /// </summary>
    /// <remarks>
    /// This convert will throw an ArgumentException if single converter has no conversion parameter.
    /// </remarks>
    [ValueConversion(typeof(string), typeof(string), ParameterType = typeof(string))]
    public class FormatTextIfNotEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A parameter that is not a string is treated like a missing one and throws.
            var formatString = parameter as string;

            // If the format string is null or empty throw an exception.
            if (string.IsNullOrEmpty(formatString))
            {
                throw new ArgumentException("The conversion parameter must be a valid format string.");
            }

            // Values that are not strings become null and yield an empty string.
            var text = value as string;
            // Whitespace-only text also counts as empty: "   " yields "". With "Port {0}" and "A"
            // the result is "Port A".
            if (!string.IsNullOrWhiteSpace(text)) // If the text is not null and not empty.
            {
                return string.Format(culture, formatString, text); // Format the string.
            }
            // The text is empty.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only for one-way bindings; a two-way binding would throw here.
            throw new NotImplementedException();
        }
    }
}
