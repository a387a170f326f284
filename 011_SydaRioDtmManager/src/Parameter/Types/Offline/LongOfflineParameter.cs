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
	/// Represents a Long Parameter.
	/// </summary>
	public class LongOfflineParameter : OfflineValueParameter<Int64>
	{
		/// <summary>
		/// This field identifies the TypeId for a LongOfflineParameter.
		/// </summary>
		public static readonly string ParameterTypeId = "LongOfflineType";

		#region Properties
		/// <summary>
		/// Determines the list of distinct values. It contains the list of possible values
		/// to be assigned to this parameter.
		/// </summary>
		/// <remarks>
		/// When DisplayFormat is not null, the user interface of this parameter will be generated
		/// using this property's value.
		/// </remarks>
		public IEnumerable<DistinctValue<long>> DistinctValues
		{
			get
			{
				return GetInternalValue<ReadOnlyCollection<DistinctValue<long>>>(PropertyIds.DistinctValues);
			}
			set
			{
				// The list is copied into a read-only collection, so later changes to the caller's
				// sequence are not seen; a null value throws from ToList.
				var readOnlyCollection = new ReadOnlyCollection<DistinctValue<long>>(value.ToList<DistinctValue<long>>());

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

			// Field order must match ReadData: base fields, display format, edit format, value,
			// maximum, minimum.
			base.WriteData(binaryWriter);

			WriteNullable(binaryWriter, DisplayFormat);
			WriteNullable(binaryWriter, EditFormat);
			// Each Int64 takes 8 bytes, so the value and range add 24 bytes after the format
			// strings.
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

			SetValueByConstant(PropertyIds.DisplayFormat, ReadNullable(binaryReader), false);
			SetValueByConstant(PropertyIds.EditFormat, ReadNullable(binaryReader), false);

			// Value is read before the range, so any validation it triggers compares against the
			// range still in place until the next two reads.
			Value = binaryReader.ReadInt64();
			MaximumValue = binaryReader.ReadInt64();
			MinimumValue = binaryReader.ReadInt64();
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
			try
			{
				// Convert.ToInt64 accepts convertible input such as strings or doubles (rounded);
				// input that does not fit throws, which is wrapped as an ArgumentException.
				Value = Convert.ToInt64(value);
			}
			catch (Exception e)
			{
				throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value", e);
			}
		}
		#endregion

		#region Range Accessors

		/// <summary>
		/// Gets or sets the maximum value.
		/// </summary>
		public Int64 MaximumValue
		{
			get { return GetInternalValue<Int64>(PropertyIds.MaximumValue); }
			set { SetInternalValue(PropertyIds.MaximumValue, value); }
		}

		/// <summary>
		/// Gets or sets the minimum value.
		/// </summary>
		public Int64 MinimumValue
		{
			get { return GetInternalValue<Int64>(PropertyIds.MinimumValue); }
			set { SetInternalValue(PropertyIds.MinimumValue, value); }
		}

		/// <summary>
		/// Sets the value range using the provided minimum and maximum values.
		/// </summary>
		/// <param name="minimumValue"></param>
		/// <param name="maximumValue"></param>
		public void SetValueRange(Int64 minimumValue, Int64 maximumValue)
		{
			// An equal minimum and maximum is allowed.
			if (Comparer<Int64>.Default.Compare(minimumValue, maximumValue) > 0)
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
		protected override void ValidateInternal(Int64 value)
		{
			var comparer = Comparer<Int64>.Default;
			// Both bounds are inclusive.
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
