using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telsarel.Core.Ui.Converters
{
    /// <summary>
    /// Boolean to Visibility Converter.
    /// True = Collapsed
    /// False = Visible
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class InverseBooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converter for the inverse Boolean to Visibility converter 
        /// </summary>
        /// <example> XAML usage:
        /// <InverseBooleanToVisibilityConverter x:Key="InverseBoolToVisibilityConverter"/>
        /// </example>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing cast: a null or non-bool value throws. Collapsed rather than Hidden, so
            // true removes the element from layout.
            return ((bool)value) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Backconverter for the inverse Boolean to Visibility converter 
        /// </summary>
        /// <example> XAML usage:
        /// <InverseBooleanToVisibilityConverter x:Key="InverseBoolToVisibilityConverter"/>
        /// </example> 
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only, so a binding that writes back throws.
            throw new NotImplementedException();
        }
    }
}
