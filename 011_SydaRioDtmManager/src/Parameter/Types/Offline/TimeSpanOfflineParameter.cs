#region Using directives

using System;
using SydaRio.DtmManager.Resources;
using System.IO;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;

#endregion Using directives

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	/// <summary>
	/// Represents a TimeSpan parameter.
	/// </summary>
	public class TimeSpanOfflineParameter : OfflineValueParameter<TimeSpan>
	{
		/// <summary>
		/// This field identifies the TypeId for a TimeSpanOfflineParameter.
		/// </summary>
		public static readonly string ParameterTypeId = "TimeSpanOfflineType";

		/// <summary>
		/// Determines the list of distinct values. It contains the list of possible values
		/// to be assigned to this parameter.
		/// </summary>
		/// <remarks>
		/// When DisplayFormat is not null, the user interface of this parameter will be generated
		/// using this property's value.
		/// </remarks>
		public IEnumerable<DistinctValue<TimeSpan>> DistinctValues
		{
			get
			{
				return GetInternalValue<ReadOnlyCollection<DistinctValue<TimeSpan>>>(PropertyIds.DistinctValues);
			}
			set
			{
				// The list is copied into a read-only collection; a null value throws from ToList.
				var readOnlyCollection = new ReadOnlyCollection<DistinctValue<TimeSpan>>(value.ToList<DistinctValue<TimeSpan>>());

				SetInternalValue(PropertyIds.DistinctValues, readOnlyCollection);
			}
		}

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

			// The TimeSpan parameter writes no format strings; only the base fields and three
			// values follow.
			base.WriteData(binaryWriter);

			// Each TimeSpan is stored as its Int64 tick count, so it round-trips exactly; 1 second
			// is 10,000,000 ticks.
			binaryWriter.Write(Value.Ticks);
			binaryWriter.Write(MaximumValue.Ticks);
			binaryWriter.Write(MinimumValue.Ticks);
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

			// Value is read before the range, so any validation it triggers compares against the
			// range still in place until the next two reads.
			Value = new TimeSpan(binaryReader.ReadInt64());
			MaximumValue = new TimeSpan(binaryReader.ReadInt64());
			MinimumValue = new TimeSpan(binaryReader.ReadInt64());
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
			// No conversion is attempted: only a boxed TimeSpan is accepted, and a null or a tick
			// count throws.
			if (!(value is TimeSpan))
			{
				throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value");
			}

			Value = (TimeSpan)value;
		}
		#endregion

		#region Range Accessors
		/// <summary>
		/// Gets or sets the maximum value.
		/// </summary>
		public TimeSpan MaximumValue
		{
			get { return GetInternalValue<TimeSpan>(PropertyIds.MaximumValue); }
			set { SetInternalValue(PropertyIds.MaximumValue, value); }
		}

		/// <summary>
		/// Gets or sets the minimum value.
		/// </summary>
		public TimeSpan MinimumValue
		{
			get { return GetInternalValue<TimeSpan>(PropertyIds.MinimumValue); }
			set { SetInternalValue(PropertyIds.MinimumValue, value); }
		}

		/// <summary>
		/// Sets the value range using the provided minimum and maximum values.
		/// </summary>
		/// <param name="minimumValue"></param>
		/// <param name="maximumValue"></param>
		public void SetValueRange(TimeSpan minimumValue, TimeSpan maximumValue)
		{
			// An equal minimum and maximum is allowed.
			if (Comparer<TimeSpan>.Default.Compare(minimumValue, maximumValue) > 0)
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
		protected override void ValidateInternal(TimeSpan value)
		{
			var comparer = Comparer<TimeSpan>.Default;
			// Both bounds are inclusive and are compared by ticks.
			if (comparer.Compare(value, MinimumValue) >= 0
				&& comparer.Compare(value, MaximumValue) <= 0)
			{
				SetValid();
			}
			else
			{
				SetInvalid(string.Format("The value should be within {0} to {1}.",
					MinimumValue, MaximumValue));
			}
		}
		#endregion
	}
}
