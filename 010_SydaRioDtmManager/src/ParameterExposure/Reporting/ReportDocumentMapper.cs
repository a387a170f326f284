/*
 * Turns a ParameterCore's properties into display strings for a report. Each property is picked by
 * its numeric id, and values are formatted with the culture given at construction.
 * GetPropertyValue is the entry point. It sends each id to a raw read, a token translation, a
 * fixed True/False text or a formatting helper. It gives an empty string for a null parameter, a
 * missing property or an unknown id. Value, minimum and maximum share FormatValue and the
 * parameter's display format, while GetCurrentCultureName and TranslateToken serve the report
 * header and captions.
 */
namespace SydaRio.DtmManager.ParameterExposure.Reporting
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model.DeviceType;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Types.Core;

    
    /// <summary>
    /// Maps the parameter information into Strings that can be printed.
    /// </summary>
    public class ReportDocumentMapper
    {
        /// <summary>
        /// Compared with each parent's LCID in GetCurrentCultureName. In .NET the invariant culture
        /// has LCID 0x7f, so the walk stops one step below it.
        /// </summary>
        private const int Neutral_Culture = 0x7f;
        private readonly IResourceProvider _resourceProvider;
        private readonly CultureInfo _cultureInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDocumentMapper"/> class.
        /// </summary>
        /// <param name="resourceProvider">The resource provider is used to translate the messages used in reports</param>
        /// <param name="culture">The culture info used to format values for the actual culture.</param>
        public ReportDocumentMapper(IResourceProvider resourceProvider, CultureInfo culture)
        {
            // Both arguments are required because the methods below use them without checking for
            // null again.
            if (resourceProvider == null)
            {
                throw new ArgumentNullException("resourceProvider");
            }
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            _resourceProvider = resourceProvider;
            _cultureInfo = culture;
        }

        /// <summary>
        /// Walks up the parent chain until the next parent is the invariant culture, which yields
        /// the neutral language. For de-DE, the parent de has the invariant culture as its own
        /// parent, so the loop steps once and returns de. For a culture that is already neutral,
        /// such as fr, no step is taken.
        /// </summary>
        public string GetCurrentCultureName()
        {
            var culture = _cultureInfo;
            while (culture.Parent.LCID != Neutral_Culture)
            {
                culture = culture.Parent;
            }

            return culture.Name;
        }

        public string TranslateToken(ResourceToken token)
        {
            // Every caption in the report goes through here: the title, the column headers,
            // enumeration captions and the token-valued properties.
            return _cultureInfo != null ? _resourceProvider.TranslateToken(token, _cultureInfo) : _resourceProvider.TranslateToken(token);
        }

        /// <summary>
        /// propertyId is matched against the DeviceType.Strings constants. ParameterReport passes
        /// its ushort column keys here, widened to int. An id that matches no case leaves the
        /// result empty, so the cell stays blank instead of failing.
        /// </summary>
        public string GetPropertyValue(ParameterCore parameter, int propertyId)
        {

            if (parameter == null)
            {
                return string.Empty;
            }

            // Starts empty so that a missing property, or an id that reaches no case, gives an
            // empty cell.
            string propertyValue = string.Empty;
            switch (propertyId)
            {
                case DeviceType.Strings.Property_Id:
                    // The id is returned as stored, with no translation or culture formatting.
                    propertyValue = parameter.Id;
                    break;
                case DeviceType.Strings.Property_ShortId:
                    // HasProperty is checked first because a parameter need not carry every
                    // property. The same guard is repeated below for each optional property.
                    if (parameter.HasProperty(DeviceType.Strings.Property_ShortId))
                    {
                        propertyValue = TranslateToken(parameter.GetProperty<ResourceToken>(DeviceType.Strings.Property_ShortId));
                    }
                    break;
                case DeviceType.Strings.Property_Value:
                    // Value, minimum and maximum run through FormatValue with the parameter's
                    // display format; the other properties are read directly.
                    propertyValue = GetParameterValue(parameter);
                    break;
                case DeviceType.Strings.Property_Description:
                    if (parameter.HasProperty(DeviceType.Strings.Property_Description))
                    {
                        propertyValue = TranslateToken(parameter.GetProperty<ResourceToken>(DeviceType.Strings.Property_Description));
                    }
                    break;
                case DeviceType.Strings.Property_MinValue:
                    propertyValue = GetNumericParameterMinimumValue(parameter);
                    break;
                case DeviceType.Strings.Property_MaxValue:
                    propertyValue = GetNumericParameterMaximumValue(parameter);
                    break;
                case DeviceType.Strings.Property_IsReadOnly:
                    if (parameter.HasProperty(DeviceType.Strings.Property_IsReadOnly))
                    {
                        // Flags go through ConvertBoolToString, so they read True or False
                        // whatever the report culture is.
                        propertyValue = ConvertBoolToString(parameter.GetProperty<bool>(DeviceType.Strings.Property_IsReadOnly));
                    }
                    break;
                case DeviceType.Strings.Property_IsHidden:
                    if (parameter.HasProperty(DeviceType.Strings.Property_IsHidden))
                    {
                        propertyValue = ConvertBoolToString(parameter.GetProperty<bool>(DeviceType.Strings.Property_IsHidden));
                    }
                    break;
                case DeviceType.Strings.Property_IsFixed:
                    if (parameter.HasProperty(DeviceType.Strings.Property_IsFixed))
                    {
                        propertyValue = ConvertBoolToString(parameter.GetProperty<bool>(DeviceType.Strings.Property_IsFixed));
                    }
                    break;
                case DeviceType.Strings.Property_DisplayFormat:
                    // Display and edit formats are shown as the raw format strings. For example, a
                    // display format of F2 appears in the cell as F2.
                    propertyValue = GetParameterDisplayFormat(parameter);
                    break;
                case DeviceType.Strings.Property_EditFormat:
                    propertyValue = GetParameterEditFormat(parameter);
                    break;
                case DeviceType.Strings.Property_IsValid:
                    if (parameter.HasProperty(DeviceType.Strings.Property_IsValid))
                    {
                        propertyValue = ConvertBoolToString(parameter.GetProperty<bool>(DeviceType.Strings.Property_IsValid));
                    }
                    break;
                case DeviceType.Strings.Property_IsLocallyDisplayed:
                    if (parameter.HasProperty(DeviceType.Strings.Property_IsLocallyDisplayed))
                    {
                        propertyValue = ConvertBoolToString(parameter.GetProperty<bool>(DeviceType.Strings.Property_IsLocallyDisplayed));
                    }
                    break;
                case DeviceType.Strings.Property_IsRemotelyDisplayed:
                    if (parameter.HasProperty(DeviceType.Strings.Property_IsRemotelyDisplayed))
                    {
                        propertyValue = ConvertBoolToString(parameter.GetProperty<bool>(DeviceType.Strings.Property_IsRemotelyDisplayed));
                    }
                    break;
                case DeviceType.Strings.Property_ParameterIdentifier:
                    if (parameter.HasProperty(DeviceType.Strings.Property_ParameterIdentifier))
                    {
                        // Identifier and group id are plain strings and are shown untranslated,
                        // unlike the token-valued short id, description and parameter type.
                        propertyValue = parameter.GetProperty<string>(DeviceType.Strings.Property_ParameterIdentifier);
                    }
                    break;
                case DeviceType.Strings.Property_GroupId:
                    if (parameter.HasProperty(DeviceType.Strings.Property_GroupId))
                    {
                        propertyValue = parameter.GetProperty<string>(DeviceType.Strings.Property_GroupId);
                    }
                    break;
                case DeviceType.Strings.Property_MaxLength:
                    // Lengths are read as uint and printed as plain decimal numbers, without the
                    // report culture.
                    propertyValue = GetStringParameterMaximumLength(parameter);
                    break;
                case DeviceType.Strings.Property_MinLength:
                    propertyValue = GetStringParameterMinimumLength(parameter);
                    break;
                case DeviceType.Strings.Property_IsDownloadOnChangeHost:
                    if (parameter.HasProperty(DeviceType.Strings.Property_IsDownloadOnChangeHost))
                    {
                        propertyValue = ConvertBoolToString(parameter.GetProperty<bool>(DeviceType.Strings.Property_IsDownloadOnChangeHost));
                    }
                    break;
                case DeviceType.Strings.Property_ParameterType:
                    if (parameter.HasProperty(DeviceType.Strings.Property_ParameterType))
                    {
                        propertyValue = TranslateToken(parameter.GetProperty<ResourceToken>(DeviceType.Strings.Property_ParameterType));
                    }
                    break;
            }

            return propertyValue;
        }

        #region GetParameterValue

        /// <summary>
        /// Gets the parameter value.
        /// </summary>
        /// <returns>
        /// The formatted value as string.
        /// </returns>
        private string GetParameterValue(ParameterCore parameter)
        {
            // A missing or null value gives an empty cell before any format lookup is done.
            if (!parameter.HasProperty(DeviceType.Strings.Property_Value))
            {
                return string.Empty;
            }

            object value = parameter.GetProperty<object>(DeviceType.Strings.Property_Value);

            if (value == null)
            {
                return string.Empty;
            }

            // The format is fetched for every type. FormatValue simply ignores it in branches that
            // do not pass it on, such as bool, String, TimeSpan, BitArray, byte arrays and
            // enumeration entries.
            var displayFormat = GetParameterDisplayFormat(parameter);

            // An Int32 value on a parameter with an enumeration set is replaced by the matching
            // entry, so its translated caption is shown. With entries for 1 and 2, the value 2
            // yields the caption of entry 2. With no match the number stays and is formatted as an
            // Int32.
            if ((value is Int32) && parameter.HasProperty(DeviceType.Strings.Property_EnumerationSet))
            {
                var enumeration = parameter.GetProperty<IEnumerable<EnumerationEntry>>(DeviceType.Strings.Property_EnumerationSet).FirstOrDefault(it => it.Value == (Int32)value);

                if (enumeration != null)
                {
                    value = enumeration;
                }
            }

            return FormatValue(value, displayFormat);
        }

        /// <summary>
        /// Formats the value with dispaly format regarding to the current culture.
        /// </summary>
        /// <param name="value">The value to be formatted.</param>
        /// <param name="displayFormat">The display format used for the specific type.</param>
        /// <returns>The formatted value.</returns>
        private string FormatValue(object value, string displayFormat)
        {
            // Each branch tests one exact runtime type. A value of any other type, for example a
            // boxed short or a decimal, matches no branch and yields an empty string.
            var convertedValue = string.Empty;
            // check which type is used
            if (value is bool)
            {
                convertedValue = ((bool)value).ToString(_cultureInfo);
            }
            else if (value is byte)
            {
                // Numeric and DateTime branches pass displayFormat, and an empty format acts as
                // the general format G. So a Double 3.5 gives 3.5 under en-US and 3,5 under de-DE,
                // while F2 gives 3.50 and 3,50.
                convertedValue = ((byte)value).ToString(displayFormat, _cultureInfo);
            }
            else if (value is DateTime)
            {
                convertedValue = ((DateTime)value).ToString(displayFormat, _cultureInfo);
            }
            else if (value is Double)
            {
                convertedValue = ((Double)value).ToString(displayFormat, _cultureInfo);
            }
            else if (value is float)
            {
                convertedValue = ((float)value).ToString(displayFormat, _cultureInfo);
            }
            else if (value is Int32)
            {
                convertedValue = ((Int32)value).ToString(displayFormat, _cultureInfo);
            }
            else if (value is Int64)
            {
                convertedValue = ((Int64)value).ToString(displayFormat, _cultureInfo);
            }
            else if (value is String)
            {
                convertedValue = ((String)value).ToString(_cultureInfo);
            }
            else if (value is TimeSpan)
            {
                // TimeSpan uses its default constant form, ignoring both format and culture. For
                // example, 1 hour 30 minutes gives 01:30:00.
                convertedValue = ((TimeSpan)value).ToString();
            }
            else if (value is UInt32)
            {
                convertedValue = ((UInt32)value).ToString(displayFormat, _cultureInfo);
            }
            else if (value is UInt64)
            {
                convertedValue = ((UInt64)value).ToString(displayFormat, _cultureInfo);
            }
            else if (value is BitArray)
            {
                var bits = ((BitArray)value);
                // Bits are written from index 0 upward, so a BitArray of true, false, true gives
                // 101.
                for (var i = 0; i < bits.Count; i++)
                {
                    var bit = bits.Get(i);
                    convertedValue += bit ? "1" : "0";
                }
            }
            else if (value is Byte[])
            {
                foreach (var byteAsInteger in ((Byte[])value))
                {
                    // Each byte becomes lowercase hex without leading zeros, followed by a space.
                    // Bytes 0x0A, 0xFF and 0x01 give "a ff 1 ", including the trailing space.
                    convertedValue = convertedValue + Convert.ToString(byteAsInteger, 16) + " ";
                }
            }
            else if (value is EnumerationEntry)
            {
                var enumValue = (EnumerationEntry)value;
                // Enumeration entries show their translated caption rather than their numeric
                // value.
                convertedValue = TranslateToken(enumValue.Caption);
            }

            return convertedValue;
        }

        /// <summary>
        /// Gets the parameter display format.
        /// </summary>
        /// <returns>
        /// The display format, or an empty string.
        /// </returns>
        private string GetParameterDisplayFormat(ParameterCore parameter)
        {
            // Shared by value, minimum and maximum formatting, and by the DisplayFormat column.
            if (parameter.HasProperty(DeviceType.Strings.Property_DisplayFormat))
            {
                return parameter.GetProperty<string>(DeviceType.Strings.Property_DisplayFormat);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the parameter edit format.
        /// </summary>
        /// <returns>
        /// The edit format, or an empty string.
        /// </returns>
        private string GetParameterEditFormat(ParameterCore parameter)
        {
            if (parameter.HasProperty(DeviceType.Strings.Property_EditFormat))
            {
                return parameter.GetProperty<string>(DeviceType.Strings.Property_EditFormat);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the minumum value of a numeric parameter.
        /// </summary>
        /// <returns>
        /// The formatted minimum value as string.
        /// </returns>
        private string GetNumericParameterMinimumValue(ParameterCore parameter)
        {
            if (!parameter.HasProperty(DeviceType.Strings.Property_MinValue))
            {
                return string.Empty;
            }

            // Read as object so that FormatValue can choose its branch from the runtime type, just
            // as for the value itself.
            object minValue = parameter.GetProperty<object>(DeviceType.Strings.Property_MinValue);

            if (minValue == null)
            {
                return string.Empty;
            }

            var displayFormat = GetParameterDisplayFormat(parameter);

            return FormatValue(minValue, displayFormat);
        }

        /// <summary>
        /// Gets the maximum value of a numeric parameter.
        /// </summary>
        /// <returns>
        /// The formatted maximum value as string.
        /// </returns>
        private string GetNumericParameterMaximumValue(ParameterCore parameter)
        {

            if (!parameter.HasProperty(DeviceType.Strings.Property_MaxValue))
            {
                return string.Empty;
            }

            // A missing or null maximum gives an empty cell, the same as for the minimum.
            object maxValue = parameter.GetProperty<object>(DeviceType.Strings.Property_MaxValue);

            if (maxValue == null)
            {
                return string.Empty;
            }

            var displayFormat = GetParameterDisplayFormat(parameter);

            return FormatValue(maxValue, displayFormat);
        }

        /// <summary>
        /// Gets the maximum length of a string parameter.
        /// </summary>
        /// <returns>
        /// The maximum length as string.
        /// </returns>
        private string GetStringParameterMaximumLength(ParameterCore parameter)
        {

            if (!parameter.HasProperty(DeviceType.Strings.Property_MaxLength))
            {
                return string.Empty;
            }

            return parameter.GetProperty<uint>(DeviceType.Strings.Property_MaxLength).ToString();
        }

        /// <summary>
        /// Gets the minimum length of a string parameter.
        /// </summary>
        /// <returns>
        /// The minimum length as string.
        /// </returns>
        private string GetStringParameterMinimumLength(ParameterCore parameter)
        {

            if (!parameter.HasProperty(DeviceType.Strings.Property_MinLength))
            {
                return string.Empty;
            }

            return parameter.GetProperty<uint>(DeviceType.Strings.Property_MinLength).ToString();
        }

        #endregion

        /// <summary>
        /// Converts a bool value to its string representation.
        /// </summary>
        /// <param name="value">The value that should be converted into a string.</param>
        /// <returns>The converted value into a string presentation.</returns>
        private string ConvertBoolToString(Boolean value)
        {
            // Fixed English text, independent of _cultureInfo.
            return value ? "True" : "False";
        }
    }
}
