/*
 * Picks the tooltip text that explains the status icon for the value's and the DTM's parameter
 * states, following the same severity order as the image converter so the text matches the icon
 * shown.
 */
namespace Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using Telsarel.Dtm.Common.Resources;

    public class ParameterPairStateToToolTipConverter : IMultiValueConverter
    {
        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            // Without two ParameterState values no tooltip is shown, matching the missing icon.
            if ( !( values[0] is ParameterState ) || !( values[1] is ParameterState ) )
            {
                return null;
            }

            ParameterState valueState = (ParameterState)values[0];
            ParameterState dtmState = (ParameterState)values[1];

            // Show a tooltip that tells the user the meaning for the shown icon
            if (valueState == ParameterState.Unavailable || dtmState == ParameterState.Unavailable)
            {
                // Unavailable is checked first, so it overrides any other state of either value.
                return StyleGuideTextResources.ParameterState_InsecureValue_Tooltip;
            }

            if (valueState == ParameterState.Invalid || dtmState == ParameterState.Invalid) {
                // Invalid and Modified share this one text resource.
                return StyleGuideTextResources.ParameterState_InvalidModified_Tooltip;
            }

            if ( valueState == ParameterState.Refreshing || dtmState == ParameterState.Refreshing )
            {
                return StyleGuideTextResources.ParameterState_CyclicRefresh_Tooltip;
            }

            if ( valueState == ParameterState.Modified || dtmState == ParameterState.Modified )
            {
                return StyleGuideTextResources.ParameterState_InvalidModified_Tooltip;
            }

            // Neither state is flagged, so no tooltip appears.
            return null;
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            // Conversion runs one way only, from states to text.
            throw new NotImplementedException();
        }
    }
}
