/*
 * Turns an FdtIcon value into an image from the same FdtIcons pack resource folder. Only the
 * data-set-mismatch and disconnected icons are covered. NotSupported yields null, so the bound
 * image shows nothing.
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
        sourceType: typeof(FdtIcon),
        targetType: typeof(ImageSource))]
    public class FdtIconToImageConverter : IValueConverter
    {
        /// <summary>
        /// This table has two entries, so any FdtIcon other than these two and NotSupported throws
        /// KeyNotFoundException at the lookup below.
        /// </summary>
        private static readonly IDictionary<FdtIcon, string> IconFileNames =
            new Dictionary<FdtIcon, string>
                {
                    { FdtIcon.DataSetUnequalDevice, "DataSetUnequalDevice.ico" },
                    { FdtIcon.Disconnected, "Disconnected.ico" }
                };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a boxed FdtIcon; null or any other type throws before the
            // NotSupported check.
            var fdtIcon = (FdtIcon)value;

            //default return value should be null
            if (fdtIcon == FdtIcon.NotSupported)
            {
                return null;
            }

            var iconName = IconFileNames[fdtIcon];
            return new BitmapImage(new Uri("pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/" + iconName));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
