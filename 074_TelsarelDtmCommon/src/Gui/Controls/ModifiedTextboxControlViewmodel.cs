/*
 * Presents a typed parameter as editable text. Update deserializes the incoming serialized value
 * according to TextType and formats it with DisplayFormat and CurrentCulture; GetParameterValue
 * parses the text back with the same culture and serializes it as that type. The base class is set
 * up with SendValuesToProcessOnValidation. Both directions switch on TextType, so a text type
 * added to one switch also has to be added to the other for values to round-trip.
 */
namespace Telsarel.Dtm.Common.Gui.Controls
{
    using System;
    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.Gui.ViewModel;

    /// <summary>
    /// Modified Textbox implementation of <see cref="ModifiedTextboxControlViewmodel"/>
    /// </summary>
    public class ModifiedTextboxControlViewmodel : TypedParameterControlViewModel<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModifiedTextboxControlViewmodel"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="type">The type.</param>
        public ModifiedTextboxControlViewmodel(string id, TextBoxType type)
            : base(SynchronizationStrategy.SendValuesToProcessOnValidation)
        {
            this.Id = id;
            this.TextType = type;
            // Starting from an empty string means the text box shows nothing until the first
            // Update arrives.
            this.UpdateValue(string.Empty);
        }

        /// <summary>
        /// Gets the type of the text.
        /// </summary>
        /// <value>
        /// The type of the text.
        /// </value>
        public TextBoxType TextType { get; private set; }

        /// <summary>
        /// Updates the content with the specified parameter UI information.
        /// </summary>
        /// <param name="parameterUiInfo">The parameter UI information.</param>
        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            // A null update is ignored and the text already shown stays as it is.
            if (null == parameterUiInfo)
            {
                return;
            }

            // The base update runs before the formatting below, which reads DisplayFormat and
            // CurrentCulture from the base class.
            base.Update(parameterUiInfo);

            // A TextType matched by no case leaves this empty, so the text box is cleared.
            string result = string.Empty;

            switch (this.TextType)
            {
                // With no DisplayFormat the value gets the culture's default text, otherwise the
                // format string is applied: 1234 with "N0" under a culture that groups with commas
                // gives "1,234".
                case TextBoxType.Integer:
                    {
                        int typedValue = parameterUiInfo.SerializedValue.Deserialize<int>();

                        result = string.IsNullOrEmpty(this.DisplayFormat)
                                     ? typedValue.ToString(this.CurrentCulture)
                                     : typedValue.ToString(this.DisplayFormat, this.CurrentCulture);
                    }

                    break;
                case TextBoxType.Double:
                    {
                        // The culture decides the decimal separator: 3.5 prints as "3,5" under a
                        // culture that uses a comma.
                        double typedValue = parameterUiInfo.SerializedValue.Deserialize<double>();

                        result = string.IsNullOrEmpty(this.DisplayFormat)
                                     ? typedValue.ToString(this.CurrentCulture)
                                     : typedValue.ToString(this.DisplayFormat, this.CurrentCulture);
                    }

                    break;
                case TextBoxType.Float:
                    {
                        float typedValue = parameterUiInfo.SerializedValue.Deserialize<float>();

                        result = string.IsNullOrEmpty(this.DisplayFormat)
                                     ? typedValue.ToString(this.CurrentCulture)
                                     : typedValue.ToString(this.DisplayFormat, this.CurrentCulture);
                    }

                    break;
                case TextBoxType.Long:
                    {
                        long typedValue = parameterUiInfo.SerializedValue.Deserialize<long>();

                        result = string.IsNullOrEmpty(this.DisplayFormat)
                                     ? typedValue.ToString(this.CurrentCulture)
                                     : typedValue.ToString(this.DisplayFormat, this.CurrentCulture);
                    }

                    break;
                case TextBoxType.Unsigned_8:
                    {
                        byte typedValue = parameterUiInfo.SerializedValue.Deserialize<byte>();

                        result = string.IsNullOrEmpty(this.DisplayFormat)
                                     ? typedValue.ToString(this.CurrentCulture)
                                     : typedValue.ToString(this.DisplayFormat, this.CurrentCulture);
                    }

                    break;
                case TextBoxType.Unsigned_32:
                    {
                        uint typedValue = parameterUiInfo.SerializedValue.Deserialize<uint>();

                        result = string.IsNullOrEmpty(this.DisplayFormat)
                                     ? typedValue.ToString(this.CurrentCulture)
                                     : typedValue.ToString(this.DisplayFormat, this.CurrentCulture);
                    }

                    break;
                case TextBoxType.Unsigned_64:
                    {
                        ulong typedValue = parameterUiInfo.SerializedValue.Deserialize<ulong>();

                        result = string.IsNullOrEmpty(this.DisplayFormat)
                                     ? typedValue.ToString(this.CurrentCulture)
                                     : typedValue.ToString(this.DisplayFormat, this.CurrentCulture);
                    }

                    break;
                // The format overload is called even when DisplayFormat is empty; a null or empty
                // format makes DateTime use the culture's general "G" pattern.
                case TextBoxType.IsoDateTime:
                    DateTime dateTimeValue = parameterUiInfo.SerializedValue.Deserialize<DateTime>();
                    result = dateTimeValue.ToString(this.DisplayFormat, this.CurrentCulture);
                    break;
                case TextBoxType.PlainText:
                    var typedTextValue = parameterUiInfo.SerializedValue.Deserialize<String>();

                    // For a string, ToString with a format provider returns the same string, so
                    // the culture has no effect here.
                    result = typedTextValue.ToString(this.CurrentCulture);
                    break;
            }

            this.UpdateValue(result);
        }

        /// <summary>
        /// Gets the parameter value.
        /// </summary>
        /// <returns>
        /// The CLR object which from the control.
        /// </returns>
        public override ParameterUiInfo GetParameterValue()
        {
            // A new ParameterUiInfo is returned in every case; when conversion throws, Serialize
            // is never reached for it.
            var parameterUiInfo = new ParameterUiInfo();

            // Any SystemException from conversion is swallowed, including FormatException for text
            // that is not a number, OverflowException for a value out of range such as "300" for
            // Unsigned_8, and ArgumentNullException from DateTime.Parse on null.
            try
            {
                switch (this.TextType)
                {
                    case TextBoxType.Integer:
                        {
                            // Convert with a format provider parses by the culture's rules, so
                            // "1,5" reads as a double only under a culture that uses a comma as
                            // decimal separator; a null string converts to zero.
                            int temp = Convert.ToInt32(this.Value, this.CurrentCulture);
                            parameterUiInfo.SerializedValue.Serialize(temp);
                        }

                        break;
                    case TextBoxType.Double:
                        {
                            double temp = Convert.ToDouble(this.Value, this.CurrentCulture);
                            parameterUiInfo.SerializedValue.Serialize(temp);
                        }

                        break;
                    case TextBoxType.Float:
                        {
                            float temp = Convert.ToSingle(this.Value, this.CurrentCulture);
                            parameterUiInfo.SerializedValue.Serialize(temp);
                        }

                        break;
                    case TextBoxType.Long:
                        {
                            long temp = Convert.ToInt64(this.Value, this.CurrentCulture);
                            parameterUiInfo.SerializedValue.Serialize(temp);
                        }

                        break;
                    case TextBoxType.Unsigned_8:
                        {
                            byte temp = Convert.ToByte(this.Value, this.CurrentCulture);
                            parameterUiInfo.SerializedValue.Serialize(temp);
                        }

                        break;
                    case TextBoxType.Unsigned_32:
                        {
                            uint temp = Convert.ToUInt32(this.Value, this.CurrentCulture);
                            parameterUiInfo.SerializedValue.Serialize(temp);
                        }

                        break;
                    case TextBoxType.Unsigned_64:
                        {
                            ulong temp = Convert.ToUInt64(this.Value, this.CurrentCulture);
                            parameterUiInfo.SerializedValue.Serialize(temp);
                        }

                        break;
                    case TextBoxType.IsoDateTime:
                        // The text is parsed with the current culture's date rules, not with a
                        // fixed ISO pattern.
                        DateTime dateTimeValue = DateTime.Parse(this.Value, CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(dateTimeValue);
                        break;
                    // PlainText and any other type land here, and the string is serialized
                    // unchanged.
                    default:
                        parameterUiInfo.SerializedValue.Serialize(this.Value);
                        break;
                }
            }
            catch (SystemException)
            {
            }

            return parameterUiInfo;
        }
    }
}
