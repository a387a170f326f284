namespace Telsarel.Dtm.Common.Gui.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Linq;

    /// <summary>
    /// Converts a level -> radius.
    /// </summary>
    [ValueConversion(typeof(uint), typeof(double))]
    public class LevelToRadiusConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified level to a radius of the wanted concentric circle example.
        /// </summary>
        /// <param name="value">The level.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">Expected are two doubles outer radius,distance between circle.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// A radius.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var level = (uint)value;
            // The parameter must be "outer,distance", e.g. "50, 10"; a missing or non-numeric part
            // throws.
            var splitInfo = ((string)parameter).Split(',').Select(s => s.Trim()).Select(double.Parse).ToArray();
            var outer = splitInfo[0];
            var distance = splitInfo[1];
            // Example: level 2 with "50,10" gives 50 - 2*10 = 30; large levels give negative
            // radii.
            return outer - (level * distance);
        }

        /// <summary>
        /// This method is not implemented for this converter.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
