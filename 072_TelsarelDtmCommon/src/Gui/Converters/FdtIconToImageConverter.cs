using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    /// <summary>
    ///    Converts a <see cref="FdtIcon"/> to a bitmap image
    /// </summary>
    [ValueConversion(typeof(FdtIcon), typeof(ImageSource))]
    public class FdtIconToImageConverter : IValueConverter
    {
        #region Static fields

        /// <summary>
        ///    Names of all available icons (must be located in the icon path)
        /// </summary>
        private static readonly IDictionary<FdtIcon, string> IconFileNames = new Dictionary<FdtIcon, string>
        {
            {FdtIcon.DataSetUnequalDevice, "DataSetUnequalDevice.ico"},
            {FdtIcon.Disconnected, "Disconnected.ico"}
        };

        #endregion

        #region Members

        #region IValueConverter interface

        /// <summary>
        /// Converts the value
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing requires a boxed FdtIcon; null or any other type throws.
            var icon = (FdtIcon)value;

            // None means no overlay, so no image is returned and no dictionary lookup happens.
            if (icon == FdtIcon.None)
            {
                return null;
            }

            // Any value other than None that has no entry in IconFileNames throws
            // KeyNotFoundException.
            var iconName = IconFileNames[icon];

            return new BitmapImage(new Uri("pack://application:,,,/Telsarel.Dtm.Common.CcStation;component/Resources/Images/FdtIcons/" + iconName));
        }

        /// <summary>
        /// Not needed
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion
    }
}
