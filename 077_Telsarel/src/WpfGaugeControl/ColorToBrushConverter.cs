/*
 * WPF value converter that turns a Color into a new SolidColorBrush. It converts one way only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace WpfGaugeControl
{
    public class ColorToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Unboxing throws NullReferenceException for null and InvalidCastException for any value
        /// that is not a Color.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new SolidColorBrush((Color)value);
        }

        /// <summary>
        /// Two-way bindings that write back through this converter throw.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
