/*
 * Converts a device parameter between its typed value and the text shown in a text box, with
 * TextType choosing the conversion and format. Update deserializes an incoming value and turns it
 * into culture-formatted text, but only while no edit is in progress. GetParameterValue parses the
 * text back and serializes it. The base Value setter calls IsInvalidInput to choose the invalid or
 * normal state, and calls AreValueEqual to decide whether an edit needs syncing. The focus
 * commands drive OnEditStarted and OnEditFinished, which toggle the editing flag that Update
 * checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// View model for TextBoxControlPresenter.
    /// </summary>
    public class TextBoxControlViewModel : TypedParameterControlViewModel<string>
    {
        /// <summary>
        /// Length of 1 byte string in hex.
        /// </summary>
        const int OneByteHexStringLength = 2;
        /// <summary>
        /// Absolute tolerance used when comparing float values, so 1.0000001 and 1.0 count as
        /// equal; it is not scaled to the size of the values.
        /// </summary>
        const float FloatPricision = 0.000001f;
        /// <summary>
        /// Absolute tolerance for doubles. For magnitudes of 1 or more, adjacent doubles are at
        /// least about 2.2e-16 apart, so there only exactly equal values pass the comparison; only
        /// values near zero gain from the tolerance.
        /// </summary>
        const double DoublePricision = 0.0000000000000001;

        /// <summary>
        /// True between focus gain and focus loss. While it is set, Update still refreshes the
        /// status properties through the base class but leaves Value alone, so text the user is
        /// typing is not overwritten by device data.
        /// </summary>
        bool _editing;
        
        /// <summary>
        /// Initializes a new instance of the TextBoxControlViewModel class with no parameters.
        /// </summary>
        public TextBoxControlViewModel()
            : this(string.Empty, TextBoxType.Text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TextBoxControlViewModel class with the specified id and type.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="type">The type.</param>
        public TextBoxControlViewModel(string id, TextBoxType type)
            : this(id, string.Empty, type, SynchronizationStrategy.SynchronizeOnEditFinished)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TextBoxControlViewModel class with the specified id, value, and type.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="value">The value.</param>
        /// <param name="type">The type.</param>
        public TextBoxControlViewModel(string id, string value, TextBoxType type)
            : this(id, value, type, SynchronizationStrategy.SynchronizeOnEditFinished)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TextBoxControlViewModel class with the specified id, type and synchronization strategy.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="type">The type.</param>
        /// <param name="synchronizationStrategy">The synchronization strategy.</param>
        public TextBoxControlViewModel(string id, TextBoxType type, SynchronizationStrategy synchronizationStrategy)
            : this(id, string.Empty, type, synchronizationStrategy)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TextBoxControlViewModel class with the specified id, value, type and synchronization strategy.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="value">The value.</param>
        /// <param name="type">The type.</param>
        /// <param name="synchronizationStrategy">The synchronization strategy.</param>
        public TextBoxControlViewModel(string id, string value, TextBoxType type, SynchronizationStrategy synchronizationStrategy)
            : base(synchronizationStrategy)
        {
            // Id and TextType are plain assignments; UpdateValue below never consults TextType or
            // validates the text.
            Id = id;
            TextType = type;

            // Stores the starting text through UpdateValue rather than the Value setter, so it is
            // not validated. The control becomes Synchronized, and because Modified is still false
            // the text is also recorded as the value before editing.
            UpdateValue(value);
        }
        
        /// <summary>
        /// Gets the type of the text.
        /// </summary>
        public TextBoxType TextType { get; private set; }

        /// <summary>
        /// Updates the view model based on the values in the new ParameterUiInfoViewModel instance.
        /// </summary>
        /// <param name="parameterUiInfo">New ParameterUiInfoViewModel instance.</param>
        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            // Returns before base.Update, so a null update changes nothing at all.
            if (parameterUiInfo == null)
            {
                return;
            }

            // Runs first so Valid, Modified, DisplayFormat and the other status properties are
            // current before the text is rebuilt. The DateTime case below formats with the
            // DisplayFormat just received.
            base.Update(parameterUiInfo);

            if (!_editing)
            {
                string value = string.Empty;
                // Any failure below leaves Value unchanged without notice. This includes a
                // deserialization error, a null string, or current text that no longer parses in
                // the Double and Float cases.
                try
                {
                    // A TextType with no case here leaves value as the empty string, which is then
                    // passed to UpdateValue.
                    switch (this.TextType)
                    {
                        case TextBoxType.Integer: 
                            value = parameterUiInfo.SerializedValue.Deserialize<int>().ToString(this.CurrentCulture);
                            break;
                        case TextBoxType.Double:
                                                        
                            // When the incoming number matches the current text within the
                            // tolerance, the text is kept so the user's own spelling survives. For
                            // example, the text "1.50" and an incoming 1.5 differ by 0, so "1.50"
                            // stays instead of becoming "1.5".
                            double doubelValue = parameterUiInfo.SerializedValue.Deserialize<double>();
                            // Compare and keep the whole value respect to the specified pricession.
                            if (!string.IsNullOrEmpty(this.Value))
                            {
                                double currentValue = Convert.ToDouble(this.Value, this.CurrentCulture);
                                if (Math.Abs(currentValue - doubelValue) < DoublePricision)
                                {
                                    value = this.Value;
                                }
                                else
                                {
                                    value = doubelValue.ToString(this.CurrentCulture);
                                }
                            }
                            else
                            {
                                value = doubelValue.ToString(this.CurrentCulture);
                            }

                            break;
                        case TextBoxType.Float:

                            // Same idea as the Double case, using the float tolerance of 1e-6.
                            float floatValue = parameterUiInfo.SerializedValue.Deserialize<float>();
                            // Compare and keep the whole value respect to the specified pricession  
                            if (!string.IsNullOrEmpty(this.Value))
                            {
                                float currentValue = Convert.ToSingle(this.Value, this.CurrentCulture);
                                if (Math.Abs(currentValue - floatValue) < FloatPricision)
                                {
                                    value = this.Value;
                                }
                                else
                                {
                                    value = floatValue.ToString(this.CurrentCulture);
                                }
                            }
                            else
                            {
                                value = floatValue.ToString(this.CurrentCulture);
                            }
                            break;
                        case TextBoxType.Long:
                            value = parameterUiInfo.SerializedValue.Deserialize<Int64>().ToString(this.CurrentCulture);
                            break;
                        case TextBoxType.Byte:
                            value = parameterUiInfo.SerializedValue.Deserialize<byte>().ToString(this.CurrentCulture);
                            break;
                        case TextBoxType.UInt32:
                            value = parameterUiInfo.SerializedValue.Deserialize<UInt32>().ToString(this.CurrentCulture);
                            break;
                        case TextBoxType.UInt64:
                            value = parameterUiInfo.SerializedValue.Deserialize<UInt64>().ToString(this.CurrentCulture); 
                            break;
                        case TextBoxType.TimeSpan:
                            // Formatted without the culture, which gives the constant form such as
                            // "01:30:00".
                            value = parameterUiInfo.SerializedValue.Deserialize<TimeSpan>().ToString();
                            break;
                        case TextBoxType.ByteArray:
                            // Bytes become two uppercase hex digits each with no separator, so {
                            // 0x0A, 0xFF } is shown as "0AFF".
                            value = CovertByteArrayToHexString(
                                parameterUiInfo.SerializedValue.Deserialize<byte[]>(),
                                this.CurrentCulture);
                            break;
                        case TextBoxType.BitArray:
                            // The bits are first packed into bytes, eight per byte, and then shown
                            // as hex like a byte array.
                            value = CovertByteArrayToHexString(
                                ConvertBitArrayToByteArray(parameterUiInfo.SerializedValue.Deserialize<BitArray>()),
                                this.CurrentCulture);
                            break;
                        case TextBoxType.DateTime:
                            DateTime dateTime = parameterUiInfo.SerializedValue.Deserialize<DateTime>();
                            // An empty DisplayFormat, which is the initial value, makes DateTime
                            // use its general "G" pattern for the culture.
                            value = dateTime.ToString(this.DisplayFormat, this.CurrentCulture);
                            break;
                        case TextBoxType.Text:
                            value = parameterUiInfo.SerializedValue.Deserialize<string>().ToString(this.CurrentCulture);
                            break;
                    }

                    // UpdateValue returns without effect while the control is invalid, so invalid
                    // user text stays visible until it is corrected.
                    UpdateValue(value);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gets a ParameterUiInfoViewModel instance containing in the GetValue method 
        /// the latest value contained in the Value property.
        /// </summary>
        /// <returns>Parameter UI info.</returns>
        public override ParameterUiInfo GetParameterValue()
        {
            // If parsing fails, the catch below returns this instance with no value serialized
            // into it.
            ParameterUiInfo parameterUiInfo = new ParameterUiInfo();
            try
            {
                // Each case parses the text the same way IsInvalidInput checks it, with
                // CurrentCulture, except for TimeSpan, which is parsed here without a culture.
                switch (this.TextType)
                {
                    case TextBoxType.Integer:
                        int intValue = Convert.ToInt32(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(intValue); 
                        break;
                    case TextBoxType.Double:
                        double doubleValue = Convert.ToDouble(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(doubleValue);
                        break;
                    case TextBoxType.Float:
                        float floatValue = Convert.ToSingle(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(floatValue);
                        break;
                    case TextBoxType.Long:
                        Int64 longValue = Convert.ToInt64(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(longValue);
                        break;
                    case TextBoxType.Byte:
                        byte byteValue = Convert.ToByte(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(byteValue);
                        break;
                    case TextBoxType.UInt32:
                        UInt32 uInt32Value = Convert.ToUInt32(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(uInt32Value);
                        break;
                    case TextBoxType.UInt64:
                        UInt64 uInt64Value = Convert.ToUInt64(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(uInt64Value);
                        break;
                    case TextBoxType.TimeSpan:
                        TimeSpan timeSpanValue = TimeSpan.Parse(Value);
                        parameterUiInfo.SerializedValue.Serialize(timeSpanValue);
                        break;
                    case TextBoxType.ByteArray:
                        byte[] bytes = ConvertHexStringToByteArray(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(bytes);
                        break;
                    case TextBoxType.BitArray:
                        // A BitArray built from bytes always has a multiple of 8 bits. Ten bits
                        // shown as "FF03" come back as 16 bits, with the upper six bits cleared.
                        BitArray bits = new BitArray(ConvertHexStringToByteArray(Value, this.CurrentCulture));
                        parameterUiInfo.SerializedValue.Serialize(bits);
                        break;
                    case TextBoxType.DateTime:
                        DateTime dateTime = DateTime.Parse(Value, this.CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(dateTime);
                        break;
                    default:
                        // Covers Text and any other type: the raw text is sent unchanged.
                        parameterUiInfo.SerializedValue.Serialize(Value);
                        break;
                }
            }
            catch (Exception)
            {
                // Currently no need to handle error here. It is performed in IsInvalidInput(..)
            }

            return parameterUiInfo;
        }

        /// <summary>
        /// Determines whether the new theContent is invalid or not.
        /// </summary>
        /// <param name="value">The new theContent.</param>
        /// <returns></returns>
        protected override bool IsInvalidInput(string value)
        {
            // Returns true when the text cannot become a value of TextType. The base Value setter
            // uses the result to switch the control into or out of the invalid state.
            try
            {
                switch (this.TextType)
                {
                    case TextBoxType.Integer:
                        int intValue;
                        // NumberStyles.Integer allows surrounding whitespace and a leading sign
                        // but no group separators, so "1,000" is rejected. Out-of-range text such
                        // as "256" for Byte fails the same way.
                        return !Int32.TryParse(value, NumberStyles.Integer, this.CurrentCulture, out intValue);
                    case TextBoxType.Double:
                        double doubleValue;
                        return !double.TryParse(value, NumberStyles.Float, this.CurrentCulture, out doubleValue);
                    case TextBoxType.Float:
                        float floatValue;
                        return !float.TryParse(value, NumberStyles.Float, this.CurrentCulture, out floatValue);
                    case TextBoxType.Long:
                        Int64 longValue;
                        return !Int64.TryParse(value, NumberStyles.Integer, this.CurrentCulture, out longValue);
                    case TextBoxType.Byte:
                        Byte byteValue;
                        return !Byte.TryParse(value, NumberStyles.Integer, this.CurrentCulture, out byteValue);
                    case TextBoxType.UInt32:
                        UInt32 uInt32Value;
                        return !UInt32.TryParse(value, NumberStyles.Integer, this.CurrentCulture, out uInt32Value);
                    case TextBoxType.UInt64:
                        UInt64 uInt64Value;
                        return !UInt64.TryParse(value, NumberStyles.Integer, this.CurrentCulture, out uInt64Value);
                    case TextBoxType.TimeSpan:
                        TimeSpan timeSpanValue;
                        return !TimeSpan.TryParse(value, this.CurrentCulture, out timeSpanValue);
                    case TextBoxType.ByteArray:
                        // The hex cases have no TryParse. They run the real conversion and let an
                        // exception decide: odd-length text like "ABC" throws ArgumentException,
                        // and non-hex pairs like "ZZ" throw in byte.Parse. Both land in the catch
                        // and return true.
                        byte[] bytes = ConvertHexStringToByteArray(value, this.CurrentCulture);
                        break;
                    case TextBoxType.BitArray:
                        BitArray bits = new BitArray(ConvertHexStringToByteArray(value, this.CurrentCulture));
                        break;
                    case TextBoxType.DateTime:
                        DateTime dateTime;
                        return !DateTime.TryParse(value, this.CurrentCulture, DateTimeStyles.None, out dateTime);
                }
            }
            catch (Exception)
            {
                // Also reached for null text in the hex cases, where reading the length throws.
                return true;
            }

            // Reached by valid hex text, including the empty string (which becomes an empty
            // array), and by Text or any type without a case, which is therefore never invalid.
            return false;
        }

        /// <summary>
        /// Used by the base Value setter under SynchronizeOnEdited: a true result suppresses the
        /// Edited state. For instance, "0.1" replaced by "0.10" counts as equal and is not marked
        /// for sync.
        /// </summary>
        protected override bool AreValueEqual(string oldValue, string newValue)
        {
            // Stays false for every type other than Double and Float, and whenever either string
            // fails to convert. In those cases every assignment under SynchronizeOnEdited is
            // treated as a change.
            bool areValueEqual_ = false;
            try
            {
                if (TextType == TextBoxType.Double)
                {
                    double oldDoubleValue = Convert.ToDouble(oldValue, this.CurrentCulture);
                    double newDoubleValue = Convert.ToDouble(newValue, this.CurrentCulture);
                    if (Math.Abs(oldDoubleValue - newDoubleValue) < DoublePricision)
                    {
                        areValueEqual_ = true;
                    }
                }
                else if (TextType == TextBoxType.Float)
                {
                    float oldFloatValue = Convert.ToSingle(oldValue, this.CurrentCulture);
                    float newFloatValue = Convert.ToSingle(newValue, this.CurrentCulture);
                    if (Math.Abs(oldFloatValue - newFloatValue)  < FloatPricision)
                    {
                        areValueEqual_ = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return areValueEqual_;
        }

        /// <summary>
        /// Perform internal logic when the control gets focus.
        /// </summary>
        protected override void OnEditStarted()
        {
            // Set before the event is raised so EditStarted handlers already see the control as
            // editing.
            _editing = true;
            base.OnEditStarted();
        }

        /// <summary>
        /// Perform internal logic when the control loses focus.
        /// </summary>
        protected override void OnEditFinished()
        {
            // Call base before _editing gets to be false.
            base.OnEditFinished();
            // Cleared only after EditFinished handlers have run, so an Update they cause
            // synchronously still skips rewriting the text.
            _editing = false;
        }

        private static string CovertByteArrayToHexString(IEnumerable<byte> values, IFormatProvider provider)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (byte value in values)
            {
                // "X2" pads to two digits, so 5 becomes "05"; this keeps every byte at exactly two
                // characters, which the reverse conversion relies on.
                stringBuilder.Append(value.ToString("X2", provider));
            }

            return stringBuilder.ToString();
        }

        private static byte[] ConvertHexStringToByteArray(string hexString, IFormatProvider provider)
        {
            // Only the length is checked here. Non-hex characters are left to byte.Parse, which
            // throws on them.
            if (!IsValidHexString(hexString))
            {
                throw new ArgumentException(string.Format(provider, "Invalid hex string."), "hexString");
            }

            List<byte> bytes = new List<byte>();
            int length = hexString.Length;

            // Steps two characters at a time: "0AFF" yields "0A" = 10 and then "FF" = 255.
            for (int i = 0; i < length; i += OneByteHexStringLength)
            {
                byte value = byte.Parse(hexString.Substring(i, OneByteHexStringLength), NumberStyles.HexNumber, provider);
                bytes.Add(value);
            }

            return bytes.ToArray();
        }

        private static byte[] ConvertBitArrayToByteArray(System.Collections.BitArray bitArray)
        {
            // Rounds up to whole bytes; 10 bits need (10 + 7) / 8 = 2 bytes. CopyTo places bit 0
            // in the lowest bit of the first byte.
            byte[] bytes = new byte[(bitArray.Count + 7) / 8];
            bitArray.CopyTo(bytes, 0);

            return bytes;
        }
        
        private static bool IsValidHexString(string hexString)
        {
            int quotient;
            int remainder;

            // The quotient is not used; only an even length, such as 4 for "0AFF", is accepted,
            // and a length of 0 passes.
            quotient = Math.DivRem(hexString.Length, OneByteHexStringLength, out remainder);
            if (remainder != 0)
            {
                return false;
            }

            return true;
        }
    }
}
