namespace Telsarel.Dtm.Common.Gui.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Converts an FDT icon to an image
    /// </summary>
    [ValueConversion(typeof(FdtIcon), typeof(ImageSource))]
    public class FdtIconToImageConverter : IValueConverter
    {
        /// <summary>
        /// Converts an FdtIcon to a BitmapImage.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not an FdtIcon, or is null, throws on this cast.
            var iconEnum = (FdtIcon)value;

            // no icon requested --> return no icon
            if (iconEnum == FdtIcon.None)
            {
                return null;
            }

            // requested icon --> lookup the file
            var iconFileName = IconFileNames[iconEnum];
            // The file must exist as a resource in the TorteVo assembly under the FdtIcons folder,
            // or loading the image fails.
            return new BitmapImage(new Uri(@"pack://application:,,,/Telsarel.Dtm.Common.TorteVo;component/Resources/Images/FdtIcons/" + iconFileName));
        }

        /// <summary>
        /// This method is not implemented for this converter.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used
        /// </returns>
        /// <exception cref="System.NotImplementedException">Exceptions in this converter should not occur.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The icon file names for the different FdtIcon enum types.
        /// </summary>
        private static readonly IDictionary<FdtIcon, string> IconFileNames = new Dictionary<FdtIcon, string>
            {
                {FdtIcon.DataSetUnequalDevice, "DataSetUnequalDevice.ico"},
                {FdtIcon.Disconnected, "Disconnected.ico"},
            };
    }
}
