using System;
using System.Globalization;
using System.Windows.Data;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using static Telsarel.Dtm.Common.Gui.Controls.LedControl;

namespace Telsarel.Dtm.Act20cGwt1.Gui.Converters
{
    /// <summary>
    /// Maps the device-side LEDStatus enum onto the shared LED control's colours, state by state. Only used one way; binding back to the source throws.
    /// </summary>
    [ValueConversion(typeof(LEDStatus), typeof(LedStatus))]
    public class LedStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((LEDStatus)value)
            {
                case LEDStatus.PermanentGreen: return LedStatus.PermanentGreen;
                case LEDStatus.Off: return LedStatus.Off;
                case LEDStatus.RedBlinking: return LedStatus.RedBlinking;
                case LEDStatus.RedGreenBlinking: return LedStatus.RedGreenBlinking;
                case LEDStatus.RedFlashing: return LedStatus.RedFlashing;
                case LEDStatus.PermanentRed: return LedStatus.PermanentRed;
                // Any value not listed, including ones added to LEDStatus later, renders as an
                // unlit LED rather than failing.
                default: return LedStatus.Off;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
