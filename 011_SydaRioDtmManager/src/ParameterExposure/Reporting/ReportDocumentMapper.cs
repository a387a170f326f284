namespace SydaRio.DtmManager.ParameterExposure.Reporting
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Types.Core;

    /// <summary>
    /// Contains the functionality used to create a report document.
    /// </summary>
    internal class ReportDocumentMapper
    {
        #region Fields

        /// <summary>
        /// A constant for the neutral culture locale id.
        /// </summary>
        private const int Neutral_Culture = 0x00007f;

        /// <summary>
        /// The constant for the default culture name.
        /// </summary>
        private const string Default_CultureName = "en";

        /// <summary>
        /// A reference to the <see cref="IResourceProvider"/> instance.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// A reference to the culture info.
        /// </summary>
        private readonly CultureInfo _cultureInfo;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SydaRio.DtmManager.ParameterExposure.Reporting.ReportDocumentMapper"/> class.
        /// </summary>
        /// <param name="resourceProvider">
        /// The resource provider.
        /// </param>
        public ReportDocumentMapper(IResourceProvider resourceProvider)
        {
            this._resourceProvider = resourceProvider;
            this._cultureInfo = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SydaRio.DtmManager.ParameterExposure.Reporting.ReportDocumentMapper"/> class. 
        /// </summary>
        /// <param name="resourceProvider">
        /// The resource provider.
        /// </param>
        /// <param name="culture">
        /// The culture to use for doing translation.
        /// </param>
        public ReportDocumentMapper(IResourceProvider resourceProvider, CultureInfo culture)
        {
            this._resourceProvider = resourceProvider;
            this._cultureInfo = culture;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the current culture name.
        /// </summary>
        /// <returns>
        /// The string value for the current culture.
        /// </returns>
        public string GetCurrentCultureName()
        {
            // Without a culture the name falls back to a fixed two-letter default, so callers
            // always get a non-empty name.
            if (this._cultureInfo == null)
            {
                return ReportDocumentMapper.Default_CultureName;
            }

            // This walks up the parent chain until the next parent is the invariant culture (LCID
            // 0x7F), which yields the neutral top-level culture; for example "de-AT" has parent
            // "de", whose parent is invariant, so "de" is returned.
            var nextLevelCultureInfo = this._cultureInfo;
            // If the culture passed in is itself the invariant culture, its parent is also
            // invariant, so the loop never runs and an empty name is returned.
            while (nextLevelCultureInfo.Parent.LCID != ReportDocumentMapper.Neutral_Culture)
            {
                nextLevelCultureInfo = nextLevelCultureInfo.Parent;
            }

            return nextLevelCultureInfo.Name;
        }

        /// <summary>
        /// Translates the token into a string resource.
        /// </summary>
        /// <param name="token">
        /// The token within string resource file to use for doing the translation.
        /// </param>
        /// <returns>
        /// The translated string.
        /// </returns>
        public string TranslateToken(ResourceToken token)
        {
            // A null culture leaves the resource provider to choose its own culture; otherwise the
            // culture given at construction is forced.
            if (this._cultureInfo == null)
            {
                return this._resourceProvider.TranslateToken(token);
            }

            return this._resourceProvider.TranslateToken(token, this._cultureInfo);
        }

        /// <summary>
        /// Gets the string value for the specified parameter property.
        /// </summary>
        /// <param name="parameter">
        /// The source parameter.
        /// </param>
        /// <param name="propertyId">
        /// The property unique id.
        /// </param>
        /// <returns>
        /// The string value for the property.
        /// </returns>
        public string GetPropertyValue(ParameterCore parameter, int propertyId)
        {
            // A null parameter gives an empty string instead of an exception, so report generation
            // can continue over missing entries.
            if (parameter == null)
            {
                return string.Empty;
            }

            var value = string.Empty;

            // Property ids not listed here fall through and produce an empty string.
            switch (propertyId)
            {
                // The identifier is read directly without a HasProperty check, unlike most other
                // cases.
                case ParameterCore.IdentifierCN:
                    value = parameter.Id;
                    break;

                case ParameterCore.LabelCN:
                    if (parameter.HasProperty(ParameterCore.LabelCN))
                    {
                        value = this.TranslateToken(parameter.GetProperty<ResourceToken>(ParameterCore.LabelCN));
                    }

                    break;

                case ParameterCore.ValueCN:
                    value = this.GetParameterValue(parameter);
                    // Line breaks are turned into HTML breaks, so the report output is expected to
                    // be rendered as HTML; only the value property gets this treatment.
                    value = value.Replace("\n", "<br>");
                    break;
                
                case ParameterCore.ValueFooterCN:
                    if (parameter.HasProperty(ParameterCore.ValueFooterCN))
                    {
                        value = this.TranslateToken(parameter.GetProperty<ResourceToken>(ParameterCore.ValueFooterCN));
                    }

                    break;                   
                
                case ParameterCore.MinimumNumericCN:
                    value = this.GetNumericParameterMinimumValue(parameter);
                    break;

                case ParameterCore.MaximumNumericCN:
                    value = this.GetNumericParameterMaximumValue(parameter);
                    break;

                case ParameterCore.ReadAccessCN:
                    if (parameter.HasProperty(ParameterCore.ReadAccessCN))
                    {
                        // Boolean flags are written as fixed "True" or "False" text whatever the
                        // culture, unlike boolean values passed through FormatValue.
                        value = this.ConvertBoolToString(parameter.GetProperty<bool>(ParameterCore.ReadAccessCN));
                    }

                    break;

                case ParameterCore.WriteAccessCN:
                    if (parameter.HasProperty(ParameterCore.WriteAccessCN))
                    {
                        value = this.ConvertBoolToString(parameter.GetProperty<bool>(ParameterCore.WriteAccessCN));
                    }

                    break;

                case ParameterCore.VisibilityCN:
                    if (parameter.HasProperty(ParameterCore.VisibilityCN))
                    {
                        value = this.ConvertBoolToString(parameter.GetProperty<bool>(ParameterCore.VisibilityCN));
                    }

                    break;

                case ParameterCore.DisplayFormatCN:
                    value = this.GetParameterDisplayFormat(parameter);
                    break;      
                          
                case ParameterCore.EditFormatCN:
                    value = this.GetParameterEditFormat(parameter);
                    break;

                case ParameterCore.ContainsLowLimitCN:
                    if (parameter.HasProperty(ParameterCore.ContainsLowLimitCN))
                    {
                        value = this.ConvertBoolToString(parameter.GetProperty<bool>(ParameterCore.ContainsLowLimitCN));
                    }

                    break;

                case ParameterCore.ContainsHighLimitCN:
                if (parameter.HasProperty(ParameterCore.ContainsHighLimitCN))
                {
                    value = this.ConvertBoolToString(parameter.GetProperty<bool>(ParameterCore.ContainsHighLimitCN));
                }

                break;

                case ParameterCore.IsPhysicalCN:
                if (parameter.HasProperty(ParameterCore.IsPhysicalCN))
                {
                    value = this.ConvertBoolToString(parameter.GetProperty<bool>(ParameterCore.IsPhysicalCN));
                }

                break;
            
                case ParameterCore.UnitCN:
                if (parameter.HasProperty(ParameterCore.UnitCN))
                {
                    // Unit and default value are returned exactly as stored, with no translation
                    // or formatting.
                    value = parameter.GetProperty<string>(ParameterCore.UnitCN);
                }

                break;

                case ParameterCore.DefaultValueCN:
                if (parameter.HasProperty(ParameterCore.DefaultValueCN))
                {
                    value = parameter.GetProperty<string>(ParameterCore.DefaultValueCN);
                }

                break;

                case ParameterCore.MaximumTextCN:
                    value = this.GetStringParameterMaximumLength(parameter);
                    break;     

                case ParameterCore.MinimumTextCN:
                    value = this.GetStringParameterMinimumLength(parameter);
                    break;
            }

            return value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the string value for the parameter.
        /// </summary>
        /// <param name="parameter">The source parameter.</param>
        /// <returns>The parameter value as a string.</returns>
        private string GetParameterValue(ParameterCore parameter)
        {
            // A missing property and a null value both come out as an empty string.
            if (!parameter.HasProperty(ParameterCore.ValueCN))
            {
                return string.Empty;
            }

            var value = parameter.GetProperty<object>(ParameterCore.ValueCN);

            if (value == null)
            {
                return string.Empty;
            }

            // The display format is read before any enumeration lookup, so enumeration captions
            // and numbers share the same parameter's format setting.
            var displayFormat = this.GetParameterDisplayFormat(parameter);

            // Only int values are matched against enumeration entries; other integer types are
            // formatted as plain numbers.
            if (value is int)
            {
                if (parameter.HasProperty(ParameterCore.EnumerationEntryCN))
                {
                    // The first entry whose Value matches is used; with duplicates the later
                    // entries are ignored, and with no match the raw number is formatted.
                    var enumerationEntry = parameter.GetProperty<IEnumerable<EnumerationEntry>>(ParameterCore.EnumerationEntryCN).FirstOrDefault(it => it.Value == (int)value);
                    if (enumerationEntry != null)
                    {
                        value = enumerationEntry;
                    }
                }
            }

            return this.FormatValue(value, displayFormat);
        }

        /// <summary>
        /// Performs a culture sensitive conversion of a value into a string.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="displayFormat">The display format.</param>
        /// <returns>The culture sensative formatted string.</returns>
        private string FormatValue(object value, string displayFormat)
        {
            // A value of any type not listed below gives an empty string.
            var formattedValue = string.Empty;

            // Type checks are exact: a boxed short or decimal, for example, matches no branch.
            if (value is bool)
            {
                // With a null culture, the culture-aware overloads here fall back to the current
                // thread culture.
                formattedValue = ((bool)value).ToString(this._cultureInfo);
            }
            else if (value is byte)
            {
                // An empty display format gives the general format, for example 12.5 becomes
                // "12.5" or "12,5" depending on culture.
                formattedValue = ((byte)value).ToString(displayFormat, this._cultureInfo);
            }
            else if (value is DateTime)
            {
                formattedValue = ((DateTime)value).ToString(displayFormat, this._cultureInfo);
            }
            else if (value is double)
            {
                formattedValue = ((double)value).ToString(displayFormat, this._cultureInfo);
            }
            else if (value is float)
            {
                formattedValue = ((float)value).ToString(displayFormat, this._cultureInfo);
            }
            else if (value is int)
            {
                formattedValue = ((int)value).ToString(displayFormat, this._cultureInfo);
            }
            else if (value is long)
            {
                formattedValue = ((long)value).ToString(displayFormat, this._cultureInfo);
            }
            else if (value is string)
            {
                formattedValue = ((string)value).ToString(this._cultureInfo);
            }
            else if (value is TimeSpan)
            {
                // TimeSpan ignores both the display format and the culture.
                formattedValue = value.ToString();
            }
            else if (value is uint)
            {
                formattedValue = ((uint)value).ToString(displayFormat, this._cultureInfo);
            }
            else if (value is ulong)
            {
                formattedValue = ((ulong)value).ToString(displayFormat, this._cultureInfo);
            }
            else if (value is BitArray)
            {
                var bitArray = (BitArray)value;
                // Bits are written from index 0 upward with no separators, for example bits {true,
                // false, true} give "101".
                for (var index = 0; index < bitArray.Count; index++)
                {
                    var bit = bitArray.Get(index);
                    formattedValue += bit ? "1" : "0";
                }
            }
            else if (value is byte[])
            {
                // Each byte is written as lowercase hex without zero padding, each followed by a
                // space, for example {0x0A, 0xFF} gives "a ff " with a trailing space.
                foreach (var singleByte in (byte[])value)
                {
                    formattedValue = formattedValue + Convert.ToString(singleByte, 16) + " ";
                }
            }
            else if (value is EnumerationEntry)
            {
                var enumerationEntry = (EnumerationEntry)value;
                // Enumeration entries are shown by their translated caption, not by their number.
                formattedValue = this.TranslateToken(enumerationEntry.Caption);
            }

            return formattedValue;
        }

        /// <summary>
        /// Gets the display format for the parameter.
        /// </summary>
        /// <param name="parameter">The source parameter.</param>
        /// <returns>The parameter display format as a string.</returns>
        private string GetParameterDisplayFormat(ParameterCore parameter)
        {
            var format = string.Empty;

            if (parameter.HasProperty(ParameterCore.DisplayFormatCN))
            {
                format = parameter.GetProperty<string>(ParameterCore.DisplayFormatCN);
            }

            return format;
        }

        /// <summary>
        /// Gets the edit format for the parameter.
        /// </summary>
        /// <param name="parameter">The source parameter.</param>
        /// <returns>The parameter edit format as a string.</returns>
        private string GetParameterEditFormat(ParameterCore parameter)
        {
            if (parameter.HasProperty(ParameterCore.EditFormatCN))
            {
                return parameter.GetProperty<string>(ParameterCore.EditFormatCN);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the parameter minimum value.
        /// </summary>
        /// <param name="parameter">The source numeric parameter.</param>
        /// <returns>The parameter minimum value as a string.</returns>
        private string GetNumericParameterMinimumValue(ParameterCore parameter)
        {
            if (!parameter.HasProperty(ParameterCore.MinimumNumericCN))
            {
                return string.Empty;
            }

            // Limit values go through the same display format as the parameter value, so they
            // match its formatting.
            var value = parameter.GetProperty<object>(ParameterCore.MinimumNumericCN);

            if (value == null)
            {
                return string.Empty;
            }

            var displayFormat = this.GetParameterDisplayFormat(parameter);

            return this.FormatValue(value, displayFormat);
        }

        /// <summary>
        /// Gets the parameter maximum value.
        /// </summary>
        /// <param name="parameter">The source numeric parameter.</param>
        /// <returns>The parameter maximum value as a string.</returns>
        private string GetNumericParameterMaximumValue(ParameterCore parameter)
        {
            if (!parameter.HasProperty(ParameterCore.MaximumNumericCN))
            {
                return string.Empty;
            }

            var value = parameter.GetProperty<object>(ParameterCore.MaximumNumericCN);

            if (value == null)
            {
                return string.Empty;
            }

            var displayFormat = this.GetParameterDisplayFormat(parameter);

            return this.FormatValue(value, displayFormat);
        }

    

        /// <summary>
        /// Gets the parameter maximum length.
        /// </summary>
        /// <param name="parameter">The source string parameter.</param>
        /// <returns>The parameter maximum length as a string.</returns>
        private string GetStringParameterMaximumLength(ParameterCore parameter)
        {
            if (!parameter.HasProperty(ParameterCore.MaximumTextCN))
            {
                return string.Empty;
            }

            var value = parameter.GetProperty<object>(ParameterCore.MaximumTextCN);

            if (value == null)
            {
                return string.Empty;
            }

            // Length limits also use the display format, so a numeric format such as "F2" would
            // show a length like 10 as "10.00".
            var displayFormat = this.GetParameterDisplayFormat(parameter);
            return this.FormatValue(value, displayFormat);
        }

        /// <summary>
        /// Gets the parameter minimum length.
        /// </summary>
        /// <param name="parameter">The source string parameter.</param>
        /// <returns>The parameter minimum length as a string.</returns>
        private string GetStringParameterMinimumLength(ParameterCore parameter)
        {
            if (!parameter.HasProperty(ParameterCore.MinimumTextCN))
            {
                return string.Empty;
            }

            var value = parameter.GetProperty<object>(ParameterCore.MinimumTextCN);

            if (value == null)
            {
                return string.Empty;
            }

            var displayFormat = this.GetParameterDisplayFormat(parameter);
            return this.FormatValue(value, displayFormat);
        }

        /// <summary>
        /// Converts a boolean value to a string.
        /// </summary>
        /// <param name="value">The boolean value.</param>
        /// <returns>A string containing True or False.</returns>
        private string ConvertBoolToString(bool value)
        {
            return value ? "True" : "False";
        }

        #endregion
    }
}
