using System;
using System.Globalization;
using System.Windows.Data;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.Gui.Controls.LedControl;

namespace Telsarel.Dtm.Act20cGwt1.Gui.Converters
{
    /// <summary>
    /// Maps the device-side LEDStatus enum onto the shared LED control's colours, so flashing
    /// states show as orange variants. Only used one way; binding back to the source throws.
    /// </summary>
    [ValueConversion(typeof(LEDStatus), typeof(LedStatus))]
    public class LedStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((LEDStatus)value)
            {
                case LEDStatus.On: return LedStatus.Green;
                case LEDStatus.Off: return LedStatus.Off;
                case LEDStatus.Flashing: return LedStatus.Orange;
                case LEDStatus.FlashingRedOff: return LedStatus.OrangeRedOff;
                case LEDStatus.FlashingRedOn: return LedStatus.OrangeRedOn;
                case LEDStatus.RedOn: return LedStatus.Red;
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
