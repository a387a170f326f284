/*
 * Maps bool to Visibility for bindings and back. True becomes Visible, while false or null become
 * Collapsed; in reverse only Visible yields true, so Hidden reads as false. A wrong target or
 * source type throws InvalidOperationException rather than being coerced.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SydaRio.DtmManager.Gui.Converter
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Target type must be {0}", typeof(Visibility).FullName));
            if (value == null)
                return Visibility.Collapsed;
            // The check compares exact types, so only a boxed bool passes; a string such as "True"
            // throws.
            if (value.GetType() != typeof(bool))
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Source type must be {0}", typeof(bool).FullName));
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(bool))
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Target type must be {0}", typeof(bool).FullName));
            // A null source maps to false, mirroring Convert turning null into Collapsed.
            if (value == null)
                return false;
            if (value.GetType() != typeof(Visibility))
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Source type must be {0}", typeof(Visibility).FullName));
            return (Visibility)value == Visibility.Visible;
        }
        #endregion
    }
}
