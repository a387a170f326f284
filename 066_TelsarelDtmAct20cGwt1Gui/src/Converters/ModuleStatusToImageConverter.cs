/*
 * Turns an integer module status into an icon image for WPF bindings. It looks the status up in a
 * fixed table of icon file names and loads that file as a pack-URI resource from a shared
 * assembly's FdtIcons folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telsarel.Dtm.Act20cGwt1.Gui.Converters
{
    [ValueConversion(typeof(int), typeof(ImageSource))]
    public class ModuleStatusToImageConverter : IValueConverter
    {
        private static readonly IDictionary<int, string> IconNames = new Dictionary<int, string>
        {
            {0, "device ok.ico"},
            {5, "device diagnosis passiv.ico"},
            {4, "device failure.ico"},
            {1, "device maintenance required.ico"},
            {3, "device under test.ico"},
            {2, "device off specification.ico"}
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if the bound value is null or is not a boxed int.
            int status = (int)value;
            // A status with no table entry, such as 6 or -1, yields null, so no image is bound.
            if (!IconNames.ContainsKey(status)) return null;

            string imageName = IconNames[status];
            // Each call builds a new BitmapImage; for example, status 4 loads .../FdtIcons/device
            // failure.ico.
            return new BitmapImage(new Uri("pack://application:,,,/Telsarel.Dtm.Common.CcStation;component/Resources/Images/FdtIcons/" + imageName));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
