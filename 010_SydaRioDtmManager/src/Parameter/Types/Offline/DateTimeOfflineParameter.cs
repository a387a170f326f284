namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using SydaRio.DtmManager.Resources;
	
    /// <summary>
    /// Offline parameter type derived from <see cref="DateTime"/>.
    /// </summary>
    public class DateTimeOfflineParameter : OfflineValueParameter<DateTime>
	{
		/// <summary>
        /// Defines the ParameterTypeId.
        /// </summary>
        public static readonly string ParameterTypeId = "DateTimeOfflineType";

		/// <summary>
		/// Initializes a new instance of the <see cref="DateTimeOfflineParameter"/> class.
		/// </summary>
		/// <param name="valueSource">The valueSource<see cref="ValueSource"/></param>
		public DateTimeOfflineParameter(ValueSource valueSource) : 
				base(valueSource)
		{
		}

		/// <summary>
		/// Gets or sets the DistinctValues.
		/// </summary>
		public IEnumerable<DistinctValue<DateTime>> DistinctValues 
		{
			get
			{
				return this.GetInternalValue<ReadOnlyCollection<DistinctValue<DateTime>>>((ushort)ValuePropertyId.DistinctValues);
			}
			set
			{
				var copyValue = new ReadOnlyCollection<DistinctValue<DateTime>>(value.ToList());
				this.SetInternalValue((ushort)ValuePropertyId.DistinctValues, copyValue);
			}
		}

		/// <summary>
		/// Gets or sets the DisplayFormat.
		/// </summary>
		public string DisplayFormat 
		{
			get
			{
				// The DateTime parameter reuses the numerical format ids for its display and edit
				// formats.
				return this.GetInternalValue<string>((ushort)NumericalValuePropertyId.DisplayFormat);
			}
			set
			{
				this.SetValueByConstant((ushort)NumericalValuePropertyId.DisplayFormat, value, true);
			}
		}

		/// <summary>
		/// Gets or sets the EditFormat.
		/// </summary>
		public string EditFormat 
		{
			get
			{
				return this.GetInternalValue<string>((ushort)NumericalValuePropertyId.EditFormat);
			}
			set
			{
				this.SetValueByConstant((ushort)NumericalValuePropertyId.EditFormat, value, true);
			}
		}

		/// <summary>
		/// Method WriteData
		/// </summary>
		/// <param name="binaryWriter">The binaryWriter<see cref="BinaryWriter"/></param>
		protected override void WriteData(BinaryWriter binaryWriter)
		{
			if (binaryWriter == null)
			{
				throw new ArgumentNullException ("binaryWriter");
			}
						base.WriteData(binaryWriter);
			// Field order is the storage format: display format, edit format, value, maximum,
			// minimum; ReadData reads in this same order.
			WriteNullable(binaryWriter, this.DisplayFormat);
			WriteNullable(binaryWriter, this.EditFormat);
			// ToBinary keeps both the ticks and the DateTimeKind in one long, so a UTC or local
			// value comes back with the same kind.
			binaryWriter.Write(this.Value.ToBinary());
			binaryWriter.Write(this.MaximumValue.ToBinary());
			binaryWriter.Write(this.MinimumValue.ToBinary());
		}

		/// <summary>
		/// Method ReadData
		/// </summary>
		/// <param name="binaryReader">The binaryReader<see cref="BinaryReader"/></param>
		protected override void ReadData(BinaryReader binaryReader)
		{
			if (binaryReader == null)
			{
				throw new ArgumentNullException ("binaryReader");
			}
			base.ReadData(binaryReader);
			// Formats are restored with false, unlike the property setters, which pass true.
			this.SetValueByConstant((ushort)NumericalValuePropertyId.DisplayFormat, ReadNullable(binaryReader), false);
			this.SetValueByConstant((ushort)NumericalValuePropertyId.EditFormat, ReadNullable(binaryReader), false);
			// FromBinary is the inverse of ToBinary; a Local value is adjusted to the current time
			// zone when read back.
			this.Value = DateTime.FromBinary(binaryReader.ReadInt64());
			this.MaximumValue = DateTime.FromBinary(binaryReader.ReadInt64());
			this.MinimumValue = DateTime.FromBinary(binaryReader.ReadInt64());
		}
		/// <summary>
		/// Method GetValue
		/// </summary>
		/// <returns>The <see cref="object"/></returns>
		public override object GetValue()
		{
			return this.Value;
		}

		/// <summary>
		/// Method SetValue
		/// </summary>
		/// <param name="value">The value<see cref="object"/></param>
		public override void SetValue(object value)
		{
			if (!(value is DateTime))
			{
				throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(System.DateTime)), "value");
			}
			// Only a real DateTime is accepted; strings are rejected rather than parsed, so
			// culture never affects the value.
			this.Value = (DateTime)value;
		}

		/// <summary>
		/// Gets or sets the MaximumValue.
		/// </summary>
		public DateTime MaximumValue 
		{
			get
			{
				// Limits use the DateTimeOfflinePropertyId ids, separate from the unsigned integer
				// limit ids.
				return this.GetInternalValue<DateTime>((ushort)DateTimeOfflinePropertyId.MaximumValue);
			}
			set
			{
				this.SetInternalValue((ushort)DateTimeOfflinePropertyId.MaximumValue, value);
			}
		}

		/// <summary>
		/// Gets or sets the MinimumValue.
		/// </summary>
		public DateTime MinimumValue 
		{
			get
			{
				return this.GetInternalValue<DateTime>((ushort)DateTimeOfflinePropertyId.MinimumValue);
			}
			set
			{
				this.SetInternalValue((ushort)DateTimeOfflinePropertyId.MinimumValue, value);
			}
		}

		/// <summary>
		/// Method SetValueRange
		/// </summary>
		/// <param name="minimumValue">The minimumValue<see cref="DateTime"/></param>
		/// <param name="maximumValue">The maximumValue<see cref="DateTime"/></param>
		public void SetValueRange(DateTime minimumValue, DateTime maximumValue)
		{
			// NOTE: Do not throw exception for equality
			if (Comparer<DateTime>.Default.Compare(minimumValue, maximumValue) > 0)
			{ 
				throw new System.ArgumentException("minimumValue can't be greater than maximumValue.");
			}
			this.MinimumValue = minimumValue;
			this.MaximumValue = maximumValue;
		}

		/// <summary>
		/// Method ValidateInternal
		/// </summary>
		/// <param name="value">The value<see cref="DateTime"/></param>
		protected override void ValidateInternal(DateTime value)
		{
			Comparer<DateTime> comparer = Comparer<DateTime>.Default;

			// Comparison is by ticks only and ignores DateTimeKind, so a UTC and a local value
			// with equal ticks count as equal.
			if (comparer.Compare(value, this.MinimumValue) >= 0
				&& comparer.Compare(value, this.MaximumValue) <= 0)
			{
				this.SetValid ();
			}
			else
			{
				// The message token carries both limits so the shown text can state the allowed
				// range.
				this.SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", this.MinimumValue, this.MaximumValue));
			}
		}
	}
}
