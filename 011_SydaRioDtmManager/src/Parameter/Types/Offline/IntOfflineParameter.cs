using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents an Integer parameter.
	/// </summary>
	public class IntOfflineParameter : OfflineValueParameter<Int32>
	{
		/// <summary>
		/// This field identifies the TypeId for an IntOfflineParameter.
		/// </summary>
		public static readonly string ParameterTypeId = "IntOfflineType";

		#region Properties
		/// <summary>
		/// Determines the list of distinct values. It contains the list of possible values
		/// to be assigned to this parameter.
		/// </summary>
		/// <remarks>
		/// When DisplayFormat is not null, the user interface of this parameter will be generated
		/// using this property's value.
		/// </remarks>
		public IEnumerable<DistinctValue<int>> DistinctValues
		{
			get
			{
				return GetInternalValue<ReadOnlyCollection<DistinctValue<int>>>(PropertyIds.DistinctValues);
			}
			set
			{
				// The list is copied into a read-only collection, so later changes to the caller's
				// sequence are not seen; a null value throws from ToList.
				var readOnlyCollection = new ReadOnlyCollection<DistinctValue<int>>(value.ToList<DistinctValue<int>>());

				SetInternalValue(PropertyIds.DistinctValues, readOnlyCollection);
			}
		}

		/// <summary>
		/// Gets or sets the format of displayed value. The value can be null.
		/// </summary>
		public string DisplayFormat
		{
			get { return GetInternalValue<string>(PropertyIds.DisplayFormat); }
			set { SetValueByConstant(PropertyIds.DisplayFormat, value); }
		}

		/// <summary>
		/// Gets or sets the format of editing. The value can be null.
		/// </summary>
		public string EditFormat
		{
			get { return GetInternalValue<string>(PropertyIds.EditFormat); }
			set { SetValueByConstant(PropertyIds.EditFormat, value); }
		}
		#endregion

		#region Serialize/Deserialize

		/// <summary>
		/// Writes the data into the provided Binary Writer.
		/// </summary>
		/// <param name="binaryWriter"></param>
		protected override void WriteData(BinaryWriter binaryWriter)
		{
			if (binaryWriter == null)
			{
				throw new ArgumentNullException("binaryWriter");
			}

			// Field order here must match ReadData exactly: base fields, display format, edit
			// format, value, maximum, minimum.
			base.WriteData(binaryWriter);

			WriteNullable(binaryWriter, DisplayFormat);
			WriteNullable(binaryWriter, EditFormat);

			// Each Int32 is written as 4 bytes, so the value and range add 12 bytes after the two
			// format strings.
			binaryWriter.Write(Value);
			binaryWriter.Write(MaximumValue);
			binaryWriter.Write(MinimumValue);
		}

		/// <summary>
		/// Reads the data from the provided Binary Reader.
		/// </summary>
		/// <param name="binaryReader"></param>
		protected override void ReadData(BinaryReader binaryReader)
		{
			if (binaryReader == null)
			{
				throw new ArgumentNullException("binaryReader");
			}

			base.ReadData(binaryReader);

			// Passing false here is kept apart from the public setters, which use the default
			// overload.
			SetValueByConstant(PropertyIds.DisplayFormat, ReadNullable(binaryReader), false);
			SetValueByConstant(PropertyIds.EditFormat, ReadNullable(binaryReader), false);

			// Value is read before the range, so any validation it triggers compares against the
			// range still in place until the next two reads.
			Value = binaryReader.ReadInt32();
			MaximumValue = binaryReader.ReadInt32();
			MinimumValue = binaryReader.ReadInt32();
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
		///  Sets the current value.
		/// </summary>
		/// <param name="value"></param>
		public override void SetValue(object value)
		{
			try
			{
				// Convert.ToInt32 accepts any convertible input, such as a string "12" or a double
				// 2.5 (rounded to 2); out-of-range input such as a long above Int32.MaxValue
				// throws OverflowException, which is wrapped below.
				Value = Convert.ToInt32(value);
			}
			catch (Exception e)
			{
				throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value", e);
			}
		}
		#endregion

		#region Range Accessors
		/// <summary>
		/// Gets or sets the maximium value.
		/// </summary>
		public int MaximumValue
		{
			get { return GetInternalValue<int>(PropertyIds.MaximumValue); }
			set { SetInternalValue(PropertyIds.MaximumValue, value); }
		}

		/// <summary>
		/// Gets or sets the minimum value.
		/// </summary>
		public int MinimumValue
		{
			get { return GetInternalValue<int>(PropertyIds.MinimumValue); }
			set { SetInternalValue(PropertyIds.MinimumValue, value); }
		}

		/// <summary>
		/// Sets value range using the provided minimum and maximum values.
		/// </summary>
		/// <param name="minimumValue"></param>
		/// <param name="maximumValue"></param>
		public void SetValueRange(int minimumValue, int maximumValue)
		{
			// An equal minimum and maximum is allowed and gives a range of exactly one value.
			if (Comparer<int>.Default.Compare(minimumValue, maximumValue) > 0)
			{
				throw new ArgumentException("minimumValue can't be greater than maximumValue.");
			}

			// The minimum is stored first, so the check that runs on the minimum change sees the
			// old maximum.
			MinimumValue = minimumValue;
			MaximumValue = maximumValue;
		}

		/// <summary>
		/// Checks whether the value is valid or not.
		/// </summary>
		/// <param name="value"></param>
		protected override void ValidateInternal(int value)
		{
			var comparer = Comparer<int>.Default;
			// Both bounds are inclusive: with a range of 0 to 10, both 0 and 10 are valid and 11
			// is not.
			if (comparer.Compare(value, MinimumValue) >= 0
				&& comparer.Compare(value, MaximumValue) <= 0)
			{
				SetValid();
			}
			else
			{
				SetInvalid(string.Format("The value should be within {0} to {1}.", MinimumValue, MaximumValue));
			}
		}
		#endregion
	}
}
