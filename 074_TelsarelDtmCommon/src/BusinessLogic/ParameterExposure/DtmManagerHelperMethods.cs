/*
 * Turns a parameter's stored value into display text. GetParameterValue reads the value and format
 * properties and swaps an int for its matching enumeration entry. It then hands both to
 * FormatValue, which chooses a conversion by the value's runtime type. Numbers and dates use the
 * parameter's format string, while bit arrays, byte arrays and enumeration entries have fixed
 * layouts. A missing or null value, and any type not listed, gives an empty string.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using Model;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Some general DtmManager helper methods that are not part of DtmManager or their visibility is private .
    /// </summary>
    public static class DtmManagerHelperMethods
    {
        /// <summary>
        /// Property keys read from ParameterCore: the stored value, the enumeration entries and the
        /// display format string.
        /// </summary>
        private const ushort ValueProperty = 14;
        private const ushort EnumExtProperty = 17;
        private const ushort FormatProperty = 6;

        private static readonly CultureInfo CultureInfo;

        static DtmManagerHelperMethods()
        {

        }

        /// <summary>
        /// Gets the displayformated parameter value.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>The displayformated parameter value.</returns>
        public static string GetParameterValue(ParameterCore parameter)
        {
            // A missing value property and a null value both give an empty string rather than an
            // exception.
            if (!parameter.HasProperty(ValueProperty))
            {
                return String.Empty;
            }

            var value = parameter.GetProperty<object>(ValueProperty);

            if (value == null)
            {
                return String.Empty;
            }

            // An absent format property gives an empty format string, which the numeric and
            // DateTime ToString overloads treat as their general format.
            string displayFormat = GetParameterDisplayFormat(parameter);

            //replace numeric values with a caption from properties
            if (value is int && parameter.HasProperty(EnumExtProperty))
            {
                // Only int values are looked up, and the first entry with an equal Value replaces
                // the number. With entries {1, Off} and {2, On}, the value 2 becomes the On entry
                // and is shown as its caption's text. With no match, the raw int is formatted with
                // the display format instead.
                var entry = parameter.GetProperty<IEnumerable<EnumerationEntry>>(EnumExtProperty).FirstOrDefault(it => it.Value == (int)value);
                if (entry != null)
                {
                    value = entry;
                }
                
            }

            return FormatValue(value, displayFormat);
        }

        /// <summary>
        /// Formats the value of a parameter.
        /// </summary>
        /// <param name="value">The input value.</param>
        /// <param name="displayFormat">The display format to use.</param>
        /// <returns>The formatted string.</returns>
        private static string FormatValue(object value, string displayFormat)
        {
            // Any type not matched below falls through and returns this empty string.
            string returnString = String.Empty;

            if (value is bool)
            {
                returnString = ((bool)value).ToYesNoString();
            }
            else if (value is byte)
            {
                returnString = ((byte)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is DateTime)
            {
                returnString = ((DateTime)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is Double)
            {
                returnString = ((Double)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is float)
            {
                returnString = ((float)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is int)
            {
                returnString = ((int)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is long)
            {
                returnString = ((long)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is String)
            {
                returnString = ((String)value).ToString(CultureInfo);
            }
            else if (value is TimeSpan)
            {
                // TimeSpan ignores the display format and uses its default constant format, for
                // example 01:30:00.
                returnString = ((TimeSpan)value).ToString();
            }
            else if (value is UInt32)
            {
                returnString = ((UInt32)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is UInt64)
            {
                returnString = ((UInt64)value).ToString(displayFormat, CultureInfo);
            }
            else if (value is BitArray)
            {
                var myBitValue = (BitArray)value;
                // Bits are written from index 0 upward, one character each; a BitArray of {true,
                // false, true} gives "101".
                for (int i = 0; i < myBitValue.Count; i++)
                {
                    var bit = myBitValue.Get(i);
                    returnString += bit ? "1" : "0";
                }
            }
            else if (value is Byte[])
            {
                foreach (var currentbyte in (Byte[])value)
                {
                    // Each byte becomes lowercase hex without zero padding, followed by a space.
                    // For example, {0x0A, 0xFF} gives "a ff " with a trailing space.
                    returnString += Convert.ToString(currentbyte, 16) + " ";
                }
            }
            else if (value is EnumerationEntry)
            {
                // An enumeration entry shows the constant text of its caption token.
                returnString = TranslateToken(((EnumerationEntry)value).Caption);
            }

            return returnString;
        }

        /// <summary>
        /// Gets the parameter display format string used to format the raw values of the parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>The display format string.</returns>
        private static string GetParameterDisplayFormat(ParameterCore parameter)
        {
            String displayFormat = String.Empty;

            if (parameter.HasProperty(FormatProperty))
            {
                displayFormat = (String)parameter.GetProperty<String>(FormatProperty);
            }
            return displayFormat;
        }

        /// <summary>
        /// Translates a token using the token and the resource provider.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private static string TranslateToken(SydaRio.DtmManager.Globalization.ResourceToken token)
        {
            // Returns the token's constant value as is, without a resource lookup.
            return token.ConstantValue;
        }
    }
}
