namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Telsarel.Dtm.Common.BusinessLogic.Model;

    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Types.Core;

    /// <summary>
    /// The helper methods.
    /// </summary>
    public static class DtmManagerHelperMethods
    {
        /// <summary>
        /// The property id of the parameter value.
        /// </summary>
        private const ushort ParameterValuePropertyId = 14;

        /// <summary>
        /// The property id of the parameter conversions.
        /// </summary>
        private const ushort ParameterConversionsPropertyId = 17;

        /// <summary>
        /// The property id of the parameter display format.
        /// </summary>
        private const ushort ParameterDisplayFormatPropertyId = 6;

        /// <summary>
        /// The culture info.
        /// </summary>
        private static readonly CultureInfo CultureInfo;

        /// <summary>
        /// Gets the parameter value.
        /// Format base type values as string
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>The parameter value.</returns>
        public static string GetParameterValue(ParameterCore parameter)
        {
            // If the parameter does not have a value return empty string
            if (!parameter.HasProperty(ParameterValuePropertyId))
            {
                // A parameter without a value property yields empty text, not an error.
                return string.Empty;
            }

            // Get value.
            var value = parameter.GetProperty<object>(ParameterValuePropertyId);
            if (value == null)
            {
                return string.Empty;
            }

            // Get the display format to format the value.
            var displayFormat = GetParameterDisplayFormat(parameter);

            // If the parameter does have conversions try to get the string representation of it
            if (value is int && parameter.HasProperty(ParameterConversionsPropertyId))
            {
                // Get the reference value
                var reference = (int)value;

                // Try to find conversion entry corresponding to the reference value
                var conversionEntry = parameter.GetProperty<IEnumerable<EnumerationEntry>>(ParameterConversionsPropertyId).FirstOrDefault(it => it.Value == reference);

                // If parameter does have conversion use the represented value instead of the numeric value
                if (conversionEntry != null)
                {
                    // An int is swapped for its enumeration entry only when one has a matching
                    // Value; otherwise the number itself is formatted.
                    value = conversionEntry;
                }
            }

            // Types not listed in FormatValue give empty text.
            return FormatValue(value, displayFormat);
        }

        /// <summary>
        /// Formats the value as string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="displayFormat">The display format.</param>
        /// <returns>The value as string.</returns>
        private static string FormatValue(object value, string displayFormat)
        {
            var output = string.Empty;

            // Test for base types
            if (value is bool)
            {
                // Booleans ignore the display format.
                output = ((bool)value).ToYesNoString();
            }
            else if (value is byte)
            {
                output = ((byte)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is System.DateTime)
            {
                output = ((System.DateTime)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is double)
            {
                output = ((double)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is float)
            {
                output = ((float)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is int)
            {
                output = ((int)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is long)
            {
                output = ((long)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is string)
            {
                // Strings are returned as they are; the display format does not apply.
                output = ((string)value).ToString(CultureInfo);
            }
            else if (value is System.TimeSpan)
            {
                // TimeSpan also ignores both the display format and the culture.
                output = ((System.TimeSpan)value).ToString();
            }
            else if (value is uint)
            {
                output = ((uint)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is ulong)
            {
                output = ((ulong)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is System.Collections.BitArray)
            {
                var bitArray = (System.Collections.BitArray)value;

                // Output bit array in the right order
                for (int index = 0; index < bitArray.Count; index++)
                {
                    var bitValue = bitArray.Get(index);
                    output += bitValue ? "1" : "0";
                }
            }
            else if (value is byte[])
            {
                // Output bytes
                foreach (byte byteValue in (byte[])value)
                {
                    // Hex without zero padding and with a trailing space, so {0x0A, 0xFF} gives "a
                    // ff ".
                    output += System.Convert.ToString(byteValue, 16) + " ";
                }
            }
            else if (value is EnumerationEntry)
            {
                // The caption's constant value is shown; no lookup into localised resources
                // happens here.
                output = TranslateToken(((EnumerationEntry)value).Caption);
            }

            return output;
        }

        private static string GetParameterDisplayFormat(ParameterCore parameter)
        {
            // An empty format makes the numeric and date ToString calls use their general default
            // format.
            var output = string.Empty;

            // Get the display format
            if (parameter.HasProperty(ParameterDisplayFormatPropertyId))
            {
                output = parameter.GetProperty<string>(ParameterDisplayFormatPropertyId);
            }

            return output;
        }

        private static string TranslateToken(SydaRio.DtmManager.Globalization.ResourceToken token)
        {
            return token.ConstantValue;
        }
    }
}
