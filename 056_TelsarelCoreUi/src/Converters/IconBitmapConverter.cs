/*
 * A one-way WPF binding converter that turns a System.Drawing Icon into a Bitmap through ToBitmap;
 * converting back throws NotImplementedException.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;

namespace Telsarel.Core.Ui.Converters
{
    public class IconBitmapConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not an Icon fails the cast.
            return ((Icon) value).ToBitmap();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
