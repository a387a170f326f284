/*
 * Maps an integer diagnosis code to an icon, loaded as a WPF pack resource from the FdtIcons
 * folder of a referenced assembly. Codes 0 to 4 select active status icons, and codes 5 to 9
 * select their passive or inactive counterparts. Each call builds a new BitmapImage from the
 * looked-up file name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    [ValueConversion(
        sourceType: typeof(int),
        targetType: typeof(ImageSource))]
    public class DiagnosisToImageConverter : IValueConverter
    {
        /// <summary>
        /// Lookup is by exact key, so any code outside 0 to 9 throws KeyNotFoundException. A bound
        /// value that is not a boxed int fails the unboxing cast in Convert before the lookup.
        /// </summary>
        private static readonly IDictionary<int, string> IconNames =
            new Dictionary<int, string>
                {
                    { 0, "device ok.ico" },
                    { 1, "device maintenance required.ico" },
                    { 2, "device off specification.ico" },
                    { 3, "device under test.ico" },
                    { 4, "device failure.ico" },
                    { 5, "device diagnosis passiv.ico" },
                    { 6, "device maintenance required inactive.ico" },
                    { 7, "device off specification inactive.ico" },
                    { 8, "device under test inactive.ico" },
                    { 9, "device failure inactive.ico" },
                };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var iconName = IconNames[(int) value];
            return new BitmapImage(new Uri("pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/" + iconName));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
