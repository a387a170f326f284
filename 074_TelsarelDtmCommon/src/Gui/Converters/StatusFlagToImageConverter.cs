/*
 * Maps a nullable status to its icon in the FdtIcons pack folder. A null status falls back to the
 * passive diagnosis icon. The five status icons use the same file names as codes 0 to 4 in
 * DiagnosisToImageConverter. Null is handled the same way as in the brush and text status
 * converters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    [ValueConversion(
        sourceType: typeof(StatusFlag?),
        targetType: typeof(ImageSource))]
    public class StatusFlagToImageConverter : IValueConverter
    {
        private static readonly IDictionary<StatusFlag, string> IconNames =
            new Dictionary<StatusFlag, string>
                {
                    { StatusFlag.Ok, "device ok.ico" },
                    { StatusFlag.Maintenance, "device maintenance required.ico" },
                    { StatusFlag.OutOfSpecification, "device off specification.ico" },
                    { StatusFlag.FunctionCheck, "device under test.ico" },
                    { StatusFlag.Failure, "device failure.ico" },
                };
        private const string DiagnosisDeactivatedIconName = "device diagnosis passiv.ico";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = (StatusFlag?)value;
            // A non-null status outside the table throws KeyNotFoundException. A new BitmapImage
            // is built on every call rather than being cached.
            var iconName = status.HasValue ? IconNames[status.Value] : DiagnosisDeactivatedIconName;
            return new BitmapImage(new Uri("pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/" + iconName));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
