namespace Telsarel.Dtm.Common.Gui.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using Telsarel.Dtm.Common.Resources;

    /// <summary>
    /// Converts a boolean to a string.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class BoolToTextConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Yes, this is not particularly nice.
            // On the other hand, the parameter is supposed to be in English according to the DTM Style Guide.
            var booleanValue = (bool)value;
            // The parameter is matched as an exact, case-sensitive English key; null or any
            // unknown key falls back to Yes/No.
            var wantedCultureRepresentation = parameter?.ToString();

            if (wantedCultureRepresentation == "YesNo")
            {
                // Throughout this method, a null or non-bool value throws InvalidCastException
                // from the unboxing above.
                return (booleanValue == false) ? UserInterfaceLabels.ScreenText_NoLabel
                                               : UserInterfaceLabels.ScreenText_YesLabel;
            }

            if (wantedCultureRepresentation == "EnabledDisabled")
            {
                return (booleanValue == false) ? UserInterfaceLabels.DisabledLabel
                                               : UserInterfaceLabels.EnabledLabel;
            }

            if (wantedCultureRepresentation == "OnOff")
            {
                return (booleanValue == false) ? UserInterfaceLabels.OffLabel
                                               : UserInterfaceLabels.OnLabel;
            }

            // This is the fallback for a missing or unrecognised parameter, and it gives the same
            // text as "YesNo".
            return (booleanValue == false) ? UserInterfaceLabels.ScreenText_NoLabel
                                               : UserInterfaceLabels.ScreenText_YesLabel;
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
