/*
 * Chooses a localized tooltip text for a parameter state. Input that is not a ParameterState, and
 * the DependentParameter state, return null, so no tooltip appears. Four states map to resource
 * strings. Any other state value throws ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.Converters
{
    [ValueConversion(typeof(ParameterState), typeof(string))]
    public class StateToTooltipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The type test is also false for null, so an unset binding returns null instead of
            // failing the cast below.
            if (!(value is ParameterState))
            {
                return null;
            }

            switch ((ParameterState)value)
            {
                // Null here leaves dependent parameters without a tooltip. Unlike states that
                // reach the default branch, this is a handled case.
                case ParameterState.DependentParameter:
                    return null;
                case ParameterState.CyclicRefresh:
                    return StyleGuideTextResources.ParameterState_CyclicRefresh_Tooltip;
                    case ParameterState.InsecureValue:
                    return StyleGuideTextResources.ParameterState_InsecureValue_Tooltip;
                    case ParameterState.Modified:
                    return StyleGuideTextResources.ParameterState_Modified_Tooltip;
                    case ParameterState.InvalidModified:
                    return StyleGuideTextResources.ParameterState_InvalidModified_Tooltip;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
