using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    /// <summary>
    /// The X- und Y-Radius of the signal circles as special levels depend 
    /// mechanically on the circles for lower levels.
    /// </summary>
    [ValueConversion(
        sourceType: typeof(uint),
        targetType: typeof(double))]
    public class LevelToRadiusConverter : IValueConverter
    {
        /// <summary>
        /// The parameter is "start, step"; radius = start - level * step. For example, "40, 8" with
        /// level 2 gives 24, and levels above start/step give a negative radius.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var level = (uint)value;
            var factors = ((string)parameter).Split(',').Select(s => s.Trim()
                                                    ).Select(double.Parse).ToArray();
            var minorCount = factors[0];
            var stepSize = factors[1];
            var radius = minorCount - level * stepSize;
            return radius;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
