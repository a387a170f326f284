/*
 * Maps the device's LED status enumeration onto the display states of the shared LED control for
 * one-way WPF bindings. Most members map to the state of the same name, and both red flashing
 * variants collapse into one flashing state.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using static Telsarel.Dtm.Common.Gui.Controls.LedControl;

namespace Telsarel.Dtm.Act20cCM.Gui.Converters
{
   [ValueConversion(typeof(LEDStatus), typeof(LedStatus))]
   public class LedStatusConverter : IValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The cast throws on null or on a value that is not this enumeration.
         switch ((LEDStatus) value)
         {
            case LEDStatus.Off:
               return LedStatus.Off;
            case LEDStatus.PermanentGreen:
               return LedStatus.PermanentGreen;
            case LEDStatus.PermanentRed:
               return LedStatus.PermanentRed;
            case LEDStatus.RedBlinking:
               return LedStatus.RedBlinking;
            case LEDStatus.RedFlashing:
            // An illegal DIP switch setting is shown with the same pattern as ordinary red
            // flashing.
            case LEDStatus.RedFlashingIllegalDipSwitch:
               return LedStatus.RedFlashing;
         }

         // Any value not listed above falls back to off instead of throwing.
         return LedStatus.Off;
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
   }
}
