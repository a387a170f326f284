namespace Telsarel.Dtm.Common.Gui.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using SydaRio.DtmManager.Parameter.Types.Core;

    using Telsarel.Dtm.Common.Resources;

    /// <summary>
    /// Converts a state to a tooltip.
    /// </summary>
    [ValueConversion(typeof(ParameterState), typeof(string))]
    public class StateToTooltipConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or one of another type returns no tooltip at all, without throwing.
            if (!(value is ParameterState))
            {
                return null;
            }

            switch ((ParameterState)value)
            {
                // An unchanged parameter gets no tooltip.
                case ParameterState.Unchanged:
                    return null;
                case ParameterState.CyclicRefreshRequired:
                    return StyleGuideTextResources.ParameterState_CyclicRefresh_Tooltip;
                case ParameterState.SecurityModeSignatureChecksumVerificationFailed:
                    return StyleGuideTextResources.ParameterState_InsecureValue_Tooltip;
                case ParameterState.ModifiedIsValid:
                    return StyleGuideTextResources.ParameterState_Modified_Tooltip;
                case ParameterState.ModifiedIsInvalid:
                    return StyleGuideTextResources.ParameterState_InvalidModified_Tooltip;
                // Any ParameterState without a case here throws, so new states must be added to
                // this switch.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// This method is not implemented for this converter.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
