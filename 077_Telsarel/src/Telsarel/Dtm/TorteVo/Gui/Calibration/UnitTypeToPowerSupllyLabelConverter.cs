/*
 * Turns a bound TextBoxControlViewModel into a power supply label by searching its Value text. Any
 * other input throws NotSupportedException, and ConvertBack always throws, so the converter only
 * works one way.
 */
using System;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
using System.Windows.Data;

namespace Telsarel.Dtm.TorteVo.Gui.Calibration
{
    public class UnitTypeToPowerSupllyLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string powerSupplyLabel = "Power Supply";

            if (value is TextBoxControlViewModel)
            {
                TextBoxControlViewModel control = value as TextBoxControlViewModel;
                // "2RCO-AC" is checked first, so text containing both markers gets the AC label;
                // text with neither keeps "Power Supply".
                if (control.Value.Contains("2RCO-AC"))
                {
                    powerSupplyLabel = "90-265VAC Power Supply";
                }
                else if(control.Value.Contains("2RCO-DC") )
                {
                    powerSupplyLabel = "9-60VDC Power Supply";
                }

                return powerSupplyLabel;

            }
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
