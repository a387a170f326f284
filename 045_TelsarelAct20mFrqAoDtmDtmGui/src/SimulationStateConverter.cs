/*
 * Combines two booleans from a WPF multi-binding into one result, which is true only when
 * simulation is neither active nor available.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
    public class SimulationStateConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both values must be boxed bools in exactly this order; any other value makes the
            // cast throw.
            var isSimulationActive = (bool)values[0];
            var isSimulationModeAvailable = (bool)values[1];
            return (!isSimulationActive && !isSimulationModeAvailable) ? true : false;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported by this converter.
            throw new NotSupportedException();
        }

    }
}
