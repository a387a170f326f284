using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Converters;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// Converts a <see cref="Color"/> on the converter's <see cref="Convert"/> method to a <see cref="SolidColorBrush"/>.
    /// </summary>
    public class ColorToBrushConverter : IValueConverter
    {
        /// <inheritdoc cref="Convert" />
        /// <remarks>Converts a <see cref="Color"/> to a <see cref="SolidColorBrush"/>.</remarks>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws InvalidCastException for a null value or for anything that
            // is not a Color.
            var color = (Color)value;
            var solidColorBrush = new SolidColorBrush(color);
            return solidColorBrush;
        }

        /// <inheritdoc cref="ConvertBack" />
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; a two-way binding through this converter throws when it writes back.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A collection of <see cref="QualitativeRange"/> objects.
    /// </summary>
    public class QualitativeRanges : ObservableCollection<QualitativeRange> { }

    /// <summary>
    /// A collection of <see cref="QualitativeMarker"/> objects.
    /// </summary>
    public class QualitativeMarkers : ObservableCollection<QualitativeMarker> { }
}
