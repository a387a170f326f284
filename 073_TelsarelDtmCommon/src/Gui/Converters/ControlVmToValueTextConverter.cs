namespace Telsarel.Dtm.Common.Gui.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using SydaRio.DtmManager.Parameter.Types.Core;

    using Telsarel.Dtm.Common.Gui.Controls;

    /// <summary>
    /// Converts a ControlVm to an output value.
    /// </summary>
    public class ControlVmToValueTextConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Okay here as this is only a value converter.")]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Values are expected in the order: value text, unit, format string.
                double valueAsDouble;
                // Text that cannot be parsed becomes NaN, so it is still shown with its unit
                // instead of being dropped.
                if (!double.TryParse((string)values[0], NumberStyles.Any, CultureInfo.CurrentUICulture, out valueAsDouble))
                {
                    valueAsDouble = double.NaN;
                }

                var unit = (string)values[1];
                var formatString = (string)values[2];
                // Example: "12.5" with format "F2" and unit "mA" gives "12.50 mA" in an
                // invariant-like culture.
                var result = valueAsDouble.ToString(formatString, CultureInfo.CurrentUICulture);
                return string.Format(CultureInfo.CurrentUICulture, "{0} {1}", result, unit);
            }
            catch (Exception)
            {
                // A missing entry, a wrong type or a bad format string yields an empty text
                // instead of a binding error.
                return string.Empty;
            }
        }

        /// <summary>
        /// Do not use.
        /// </summary>
        /// <param name="value">A ControlVm.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>A string.</returns>
        /// <exception cref="System.NotImplementedException">Method is not implemented.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
