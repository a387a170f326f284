/*
 * Builds display text from three bound values: a numeric string, a unit symbol and a .NET format
 * string. The result is the formatted number and the unit, separated by a space. Any exception
 * returns an empty string, for example a non-string element or fewer than three values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    public class ControlVmToValueTextConverter : IMultiValueConverter
    {
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Okay here as this is only a value converter.")]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                float val;
                // Text that does not parse becomes NaN, so it shows as the culture's NaN symbol
                // followed by the unit. Parsing uses the thread's current culture, while
                // formatting uses the binding's culture.
                if (!float.TryParse((string)values[0], out val))
                {
                    val = float.NaN;
                }

                var unitSymbol = (string)values[1];
                var format = (string)values[2];

                // For example, "12.5" with format "F2" and unit "mA" yields "12.50 mA" in an
                // invariant culture.
                var formattedValue = val.ToString(format, culture);

                return string.Format(culture, "{0} {1}", formattedValue, unitSymbol);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
