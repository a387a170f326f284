#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

#endregion Using directives

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents a string parameter.
	/// </summary>
	public class StringOfflineParameter : OfflineValueParameter<String>
	{
		/// <summary>
		/// Defines the type name of this parameter type.
		/// </summary>
		public static readonly string ParameterTypeId = "StringOfflineType";

		#region Properties

		/// <summary>
		/// Gets or sets maximum length of string. This specifies the maximum
		/// length of string as maximum number of characters.
		/// </summary>
		public uint MaximumLength
		{
			get { return GetInternalValue<uint>(PropertyIds.MaximumLength); }
			set { SetInternalValue(PropertyIds.MaximumLength, value); }
		}

		/// <summary>
		/// Gets or sets minimum length of string.This specifies the minimum length
		/// of string as minimum number of characters.
		/// </summary>
		public uint MinimumLength
		{
			get { return GetInternalValue<uint>(PropertyIds.MinimumLength); }
			set { SetInternalValue(PropertyIds.MinimumLength, value); }
		}

		/// <summary>
		/// Determines the list of distinct values. It contains the list of possible values
		/// to be assigned to this parameter.
		/// </summary>
		/// <remarks>
		/// When DisplayFormat is not null, the user interface of this parameter will be generated
		/// using this property's value.
		/// </remarks>
		public IEnumerable<DistinctValue<string>> DistinctValues
		{
			get
			{
				return GetInternalValue<ReadOnlyCollection<DistinctValue<string>>>(PropertyIds.DistinctValues);
			}
			set
			{
				// The list is copied into a read-only collection; a null value throws from ToList.
				var readOnlyCollection = new ReadOnlyCollection<DistinctValue<string>>(value.ToList<DistinctValue<string>>());

				SetInternalValue(PropertyIds.DistinctValues, readOnlyCollection);
			}
		}
		#endregion Properties

		/// <summary>
		/// Sets the length range using the provided minimum and maximum values.
		/// </summary>
		/// <param name="minimumLength"></param>
		/// <param name="maximumLength"></param>
		public void SetLengthRange(uint minimumLength, uint maximumLength)
		{
			// Equal lengths are allowed; for example 4 and 4 accepts only strings of exactly 4
			// characters.
			if (minimumLength > maximumLength)
			{
				throw new ArgumentException(ExceptionTexts.StringParameter_SetLengthRange_minimumLength, "minimumLength");
			}

			// A maximum of 0 is rejected, so at least one character is always allowed.
			if (maximumLength == 0)
			{
				throw new ArgumentException(ExceptionTexts.StringParameter_SetLengthRange_maximumLength, "maximumLength");
			}

			// The minimum is stored first, so the check that runs on the minimum change sees the
			// old maximum.
			MinimumLength = minimumLength;
			MaximumLength = maximumLength;
		}

		/// <summary>
		/// Sets the length range and minimum length to 0 using the provided
		/// maximum length.
		/// </summary>
		/// <param name="maximumLength"></param>
		public void SetLengthRange(uint maximumLength)
		{
			SetLengthRange(0, maximumLength);
		}

		#region Serialize/Deserialize

		/// <summary>
		/// Writes the data into the provided Binary Writer.
		/// </summary>
		/// <param name="binaryWriter"></param>
		protected override void WriteData(BinaryWriter binaryWriter)
		{
			// This type writes no null check of its own; the base call throws on a null writer.
			base.WriteData(binaryWriter);

			// Value can be null and is written with the null flag; the lengths then follow as
			// 4-byte unsigned integers.
			WriteNullable(binaryWriter, Value);
			binaryWriter.Write(MinimumLength);
			binaryWriter.Write(MaximumLength);
		}

		/// <summary>
		/// Reads the data from the provided Binary Reader.
		/// </summary>
		/// <param name="binaryReader"></param>
		protected override void ReadData(BinaryReader binaryReader)
		{
			base.ReadData(binaryReader);

			Value = ReadNullable(binaryReader);

			MinimumLength = binaryReader.ReadUInt32();
			MaximumLength = binaryReader.ReadUInt32();
		}
		#endregion

		#region Value Accessors

		/// <summary>
		/// Returns the current value.
		/// </summary>
		/// <returns></returns>
		public override object GetValue()
		{
			return Value;
		}

		/// <summary>
		/// Sets the current value.
		/// </summary>
		/// <param name="value"></param>
		public override void SetValue(object value)
		{
			// A null value fails the "is string" test and throws, so SetValue cannot clear the
			// value, even though the Value property can hold null.
			if (!(value is string))
			{
				throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value");
			}

			var parameterValue = (string)value;
			this.Value = parameterValue;
		}
		#endregion

		#region Validation
		/// <summary>
		/// Checks whether the value is valid or not.
		/// </summary>
		/// <param name="value"></param>
		protected override void ValidateInternal(string value)
		{
			// A null string counts as length 0, so it passes only when MinimumLength is 0.
			var currentLength = value == null ? 0 : value.Length;
			// Both bounds are inclusive; with 2 to 5, "ab" and "abcde" are valid and "a" is not.
			if (currentLength >= MinimumLength
				&& currentLength <= MaximumLength)
			{
				SetValid();
			}
			else
			{
				// The numbers are formatted with the invariant culture, so the message does not
				// change with the user's culture.
				SetInvalid(string.Format("The string length should be within {0} to {1}.",
					MinimumLength.ToString(CultureInfo.InvariantCulture),
					MaximumLength.ToString(CultureInfo.InvariantCulture)));
			}
		}
		#endregion
	}
}
