/*
 * WPF value converter that turns a boolean into a state for the shared LED control: true gives
 * permanent yellow, false gives off. Conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using static Telsarel.Dtm.Common.Gui.Controls.LedControl;

namespace Telsarel.Dtm.Act20cCM.Gui.Converters
{
   [ValueConversion(typeof(LEDStatus), typeof(LedStatus), ParameterType = typeof(LedStatus))]
   public class BoolToYellowLedStatusConverter : IValueConverter
   {
      /// <summary>
      /// The unboxing cast throws on null or on any value that is not a boxed bool.
      /// </summary>
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture) { return (bool) value ? LedStatus.PermanentYellow : LedStatus.Off; }
      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
   }
}
