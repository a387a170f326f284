/*
 * Shows a device parameter of one of several numeric, date or text types as an editable string,
 * and turns the edited string back into a typed parameter value. Update deserializes the incoming
 * value according to TextType and formats it with DisplayFormat and CurrentCulture.
 * GetParameterValue parses Value with the same culture and serializes it as that type. Both
 * methods branch on the same TextType, so a type added to one switch must also be added to the
 * other for values to round-trip. Edits are passed on only when editing finishes, as set by the
 * base constructor call.
 */
using System;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
	/// <summary>
	/// Viewmodel for custom text box controls
	/// </summary> 
	public class ModifiedTextboxControlViewmodel : TypedParameterControlViewModel<string>
	{
		#region Properties

		/// <summary>
		/// Set once in the constructor; it picks the typed conversion used in both Update and
		/// GetParameterValue.
		/// </summary>
		public TextBoxType TextType { get; private set; }

		#endregion
		#region Constructors

		/// <summary>
		/// Creates an instance of a class <see cref="ModifiedTextboxControlViewmodel"/>.
		/// </summary>
		/// <param name="id">Text box IDC.</param>
		/// <param name="type">Text box type.</param>
		public ModifiedTextboxControlViewmodel(string id, TextBoxType type)
			: base(SynchronizationStrategy.SynchronizeOnEditFinished)
		{
			this.Id = id;
			this.TextType = type;
			// Starts Value as an empty string rather than null; an Integer box read back before
			// any Update then fails to parse, and GetParameterValue returns an info with nothing
			// serialized.
			this.UpdateValue(string.Empty);
		}

		#endregion

		#region Handling of events originating in the UI element

		/// <summary>
		/// Parameter update called by the system when a parameter has been updated in the DTM.
		/// </summary>
		/// <param name="parameterUiInfo">Parameter value and tag</param>
		public override void Update(ParameterUiInfo parameterUiInfo)
		{
			// A null update is ignored and the displayed text is left unchanged.
			if (parameterUiInfo == null)
			{
				return;
			}

			// The base class processes the info first, and Value is then overwritten below with
			// the formatted text.
			base.Update(parameterUiInfo);
			// Stays empty for any TextType not handled by the switch, so such a box shows blank
			// text.
			string convertedValue = string.Empty;

			switch (this.TextType)
			{
				case TextBoxType.Integer:
					{
						var deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<int>();
						// With no DisplayFormat the number uses the culture's default form; with
						// one such as "D5", 42 is shown as 00042.
						convertedValue = string.IsNullOrEmpty(this.DisplayFormat)
						                    ? deserializedTextBoxValue.ToString(this.CurrentCulture)
						                    : deserializedTextBoxValue.ToString(this.DisplayFormat, this.CurrentCulture);
					}
					break;

				case TextBoxType.Double:
					{
						var deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<double>();
						// Formatting can drop precision: with DisplayFormat "F2", 3.14159 shows as
						// 3.14, and reading the text back yields 3.14.
						convertedValue = string.IsNullOrEmpty(this.DisplayFormat)
						                    ? deserializedTextBoxValue.ToString(this.CurrentCulture)
						                    : deserializedTextBoxValue.ToString(this.DisplayFormat, this.CurrentCulture);
					}
					break;

				case TextBoxType.Float:
					{
						var deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<float>();
						convertedValue = string.IsNullOrEmpty(this.DisplayFormat)
						                    ? deserializedTextBoxValue.ToString(this.CurrentCulture)
						                    : deserializedTextBoxValue.ToString(this.DisplayFormat, this.CurrentCulture);
					}
					break;

				case TextBoxType.Long:
					{
						var deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<long>();
						convertedValue = string.IsNullOrEmpty(this.DisplayFormat)
						                    ? deserializedTextBoxValue.ToString(this.CurrentCulture)
						                    : deserializedTextBoxValue.ToString(this.DisplayFormat, this.CurrentCulture);
					}
					break;

				case TextBoxType.Byte:
					{
						var deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<byte>();
						convertedValue = string.IsNullOrEmpty(this.DisplayFormat)
						                    ? deserializedTextBoxValue.ToString(this.CurrentCulture)
						                    : deserializedTextBoxValue.ToString(this.DisplayFormat, this.CurrentCulture);
					}
					break;

				case TextBoxType.UInt32:
					{
						var deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<uint>();
						convertedValue = string.IsNullOrEmpty(this.DisplayFormat)
						                    ? deserializedTextBoxValue.ToString(this.CurrentCulture)
						                    : deserializedTextBoxValue.ToString(this.DisplayFormat, this.CurrentCulture);
					}
					break;

				case TextBoxType.UInt64:
					{
						var deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<ulong>();
						convertedValue = string.IsNullOrEmpty(this.DisplayFormat)
						                    ? deserializedTextBoxValue.ToString(this.CurrentCulture)
						                    : deserializedTextBoxValue.ToString(this.DisplayFormat, this.CurrentCulture);
					}
					break;

				case TextBoxType.DateTime:
					{
						DateTime deserializedTextBoxValue = parameterUiInfo.SerializedValue.Deserialize<DateTime>();
						// DisplayFormat is used even when it is empty; an empty or null format
						// gives DateTime's general format for the culture.
						convertedValue = deserializedTextBoxValue.ToString(this.DisplayFormat, this.CurrentCulture);
					}
					break;

				case TextBoxType.Text:
					{
						convertedValue = parameterUiInfo.SerializedValue.Deserialize<String>().ToString(this.CurrentCulture);
					}
					break;
			}

			this.UpdateValue(convertedValue);
		}

		/// <summary>
		/// Returns the current value of the <see cref="TypedParameterControlViewModel{T}.Value"/> property
		/// </summary>
		/// <returns>Current value as an <see cref="ParameterUiInfo"/></returns>
		/// <remarks>Internally, the value is converted to another datatype</remarks>
		public override ParameterUiInfo GetParameterValue()
		{
			var uiInfo = new ParameterUiInfo();

			// FormatException and OverflowException are SystemExceptions, so unparsable text or an
			// out-of-range value, such as "300" for Byte, leaves the returned info without a
			// serialized value instead of throwing.
			try
			{
				switch (this.TextType)
				{
					case TextBoxType.Integer:
						var intVal = Convert.ToInt32(this.Value, this.CurrentCulture);
						uiInfo.SerializedValue.Serialize(intVal);
						break;

					case TextBoxType.Double:
						var doubleVal = Convert.ToDouble(this.Value, this.CurrentCulture);
						uiInfo.SerializedValue.Serialize(doubleVal);
						break;

					case TextBoxType.Float:
						var floatVal = Convert.ToSingle(this.Value, this.CurrentCulture);
						uiInfo.SerializedValue.Serialize(floatVal);
						break;

					case TextBoxType.Long:
						var int64Val = Convert.ToInt64(this.Value, this.CurrentCulture);
						uiInfo.SerializedValue.Serialize(int64Val);
						break;

					case TextBoxType.Byte:
						var byteVal = Convert.ToByte(this.Value, this.CurrentCulture);
						uiInfo.SerializedValue.Serialize(byteVal);
						break;

					case TextBoxType.UInt32:
						var uintVal = Convert.ToUInt32(this.Value, this.CurrentCulture);
						uiInfo.SerializedValue.Serialize(uintVal);
						break;

					case TextBoxType.UInt64:
						var uint64Val = Convert.ToUInt64(this.Value, this.CurrentCulture);
						uiInfo.SerializedValue.Serialize(uint64Val);
						break;

					case TextBoxType.DateTime:
						var dateTimeVal = DateTime.Parse(this.Value, this.CurrentCulture);
						uiInfo.SerializedValue.Serialize(dateTimeVal);
						break;

					// Text, and any type without its own case, is sent as the raw string.
					default:
						uiInfo.SerializedValue.Serialize(this.Value);
						break;
				}
			}
			catch (SystemException)
			{
				// Intentionally ignored
			}

			return uiInfo;
		}

		#endregion
	}
}
