#region Using directives

using System;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;
using System.IO;

#endregion Using directives

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents a parameter as per Specification.
	/// </summary>
	public abstract class OfflineParameter : ParameterCore
	{
		#region Serialize/Deserialize

		/// <summary>
		/// Serializes the parameter data into a byte array.
		/// </summary>
		/// <returns></returns>
		public byte[] Serialize()
		{
			// Subclasses append their fields after the base ones through the WriteData overrides.
			using (var memoryStream = new MemoryStream())
			{
				var binaryWriter = new BinaryWriter(memoryStream);

				WriteData(binaryWriter);

				// ToArray copies the buffer before the stream is disposed; the writer is not
				// disposed, but a MemoryStream needs no flush.
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Deserializes the parameter data from the provided byte array.
		/// </summary>
		/// <param name="data"></param>
		public void Deserialize(byte[] data)
		{
			// The stream is opened read-only over the caller's array, so reading never changes
			// that array.
			using (var memoryStream = new MemoryStream(data, false))
			{
				var binaryReader = new BinaryReader(memoryStream);

				ReadData(binaryReader);
			}
		}

		/// <summary>
		/// Writes the data into the provided Binary Writer.
		/// </summary>
		/// <param name="binaryWriter"></param>
		protected virtual void WriteData(BinaryWriter binaryWriter)
		{
			if (binaryWriter == null)
			{
				throw new ArgumentNullException("binaryWriter");
			}

			// These three booleans, one byte each, come first; ReadData reads them back in the
			// same order.
			binaryWriter.Write(IsEditable);
			binaryWriter.Write(IsValid);
			binaryWriter.Write(Visible);

			// WriteToken throws on null, so Label must be set before serializing; Unit and
			// Description may be null and are then written as an empty constant token, which
			// ReadToken reads back.
			WriteToken(binaryWriter, Label);
			WriteToken(binaryWriter, Unit ?? new ResourceToken(string.Empty));
			WriteToken(binaryWriter, Description ?? new ResourceToken(string.Empty));

			WriteNullable(binaryWriter, ValidationError);
		}

		/// <summary>
		/// Reads the data from the provided Binary Reader.
		/// </summary>
		/// <param name="binaryReader"></param>
		protected virtual void ReadData(BinaryReader binaryReader)
		{
			if (binaryReader == null)
			{
				throw new ArgumentNullException("binaryReader");
			}

			// The order here must stay in step with WriteData.
			SetValueByConstant(PropertyIds.IsEditable, binaryReader.ReadBoolean(), false);
			SetValueByConstant(PropertyIds.IsValid, binaryReader.ReadBoolean(), false);
			SetValueByConstant(PropertyIds.Visibility, binaryReader.ReadBoolean(), false);

			// The tokens and the validation error restore Label, Unit, Description and
			// ValidationError from the data.
			SetValueByConstant(PropertyIds.Label, ReadToken(binaryReader), false);
			SetValueByConstant(PropertyIds.Unit, ReadToken(binaryReader), false);
			SetValueByConstant(PropertyIds.DescriptionText, ReadToken(binaryReader), false);
			SetValueByConstant(PropertyIds.ValidationError, ReadNullable(binaryReader), false);
		}

		/// <summary>
		/// Writes a token into the provided Binary Writer.
		/// </summary>
		/// <param name="binaryWriter"></param>
		/// <param name="value"></param>
		protected static void WriteToken(BinaryWriter binaryWriter, ResourceToken value)
		{
			if (binaryWriter == null)
			{
				throw new ArgumentNullException("binaryWriter");
			}

			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			value.Serialize(binaryWriter);
		}

		/// <summary>
		/// Writes a string into the provided Binary Writer.
		/// </summary>
		/// <param name="binaryWriter"></param>
		/// <param name="value"></param>
		protected static void WriteNullable(BinaryWriter binaryWriter, string value)
		{
			if (binaryWriter == null)
			{
				throw new ArgumentNullException("binaryWriter");
			}

			// A leading flag tells a null string from an empty one: null is written as just true,
			// and "" as false followed by a zero-length string.
			var isNull = value == null;
			binaryWriter.Write(isNull);

			if (!isNull)
			{
				binaryWriter.Write(value);
			}
		}

		/// <summary>
		/// Reads a resource token from the provided Binary Reader.
		/// </summary>
		/// <param name="binaryReader"></param>
		/// <returns></returns>
		protected static ResourceToken ReadToken(BinaryReader binaryReader)
		{
			if (binaryReader == null)
			{
				throw new ArgumentNullException("binaryReader");
			}

			return ResourceToken.Deserialize(binaryReader);
		}

		/// <summary>
		/// Reads a string from the provided Binary Reader.
		/// </summary>
		/// <param name="binaryReader"></param>
		/// <returns></returns>
		protected static string ReadNullable(BinaryReader binaryReader)
		{
			if (binaryReader == null)
			{
				throw new ArgumentNullException("binaryReader");
			}

			// The flag is true for null, so it mirrors WriteNullable.
			bool isNull = binaryReader.ReadBoolean();
			if (isNull)
			{
				return null;
			}

			return binaryReader.ReadString();
		}
		#endregion
		#region State
		/// <summary>
		/// Indicates whether the parameter is editable or not. This is a textual
		/// representation of UserEdit parameter attribute given in
		/// FdtInterface specification.
		/// </summary>
		public bool IsEditable
		{
			get { return GetInternalValue<bool>(PropertyIds.IsEditable); }
			set { SetValueByConstant(PropertyIds.IsEditable, value); }
		}

		/// <summary>
		/// Gets a value indicating whether this parameter is valid.
		/// </summary>
		public bool IsValid
		{
			get { return GetInternalValue<bool>(PropertyIds.IsValid); }
			set { SetValueByConstant(PropertyIds.IsValid, value); }
		}
		#endregion

		#region Displayable Attributes
		/// <summary>
		/// Gets or sets the label that identifies the parameter in user interface.
		/// </summary>
		public ResourceToken Label
		{
			get { return GetInternalValue<ResourceToken>(PropertyIds.Label); }
			set { SetValueByConstant(PropertyIds.Label, value); }
		}

		/// <summary>
		/// Gets or sets the description associated with the parameter.
		/// This value may be null.
		/// </summary>
		public ResourceToken Description
		{
			get { return GetInternalValue<ResourceToken>(PropertyIds.DescriptionText); }
			set { SetValueByConstant(PropertyIds.DescriptionText, value); }
		}

		/// <summary>
		/// Gets or sets the unit in which the parameter should be displayed together with
		/// the value. The value can be null which indicates that no unit is specified.
		/// </summary>
		public ResourceToken Unit
		{
			get { return GetInternalValue<ResourceToken>(PropertyIds.Unit); }
			set { SetValueByConstant(PropertyIds.Unit, value); }
		}
		#endregion
		#region Cached resources

		/// <summary>
		/// Retrieves the state of the parameter.
		/// </summary>
		/// <returns></returns>
		public ParameterState GetState()
		{
			ParameterState result;

			// Invalid takes precedence over modified, so a changed parameter that is invalid
			// reports Invalid.
			if (!IsValid)
			{
				result = ParameterState.Invalid;
			}
			else if (IsDirty)
			{
				result = ParameterState.Modified;
			}
			else
			{
				result = ParameterState.Normal;
			}

			return result;
		}

		/// <summary>
		/// Represents the validation error. Whenever this property becomes non-null,
		/// the parameter is set to invalid.
		/// </summary>
		public string ValidationError
		{
			get { return GetInternalValue<string>(PropertyIds.ValidationError); }
			set { SetValueByConstant(PropertyIds.ValidationError, value); }
		}
		#endregion

		#region Visibility

		/// <summary>
		/// Indicates whether this parameter is visible or not.
		/// </summary>
		public bool Visible
		{
			get { return GetInternalValue<bool>(PropertyIds.Visibility); }
			set { SetValueByConstant(PropertyIds.Visibility, value); }
		}
		#endregion

	}
}
