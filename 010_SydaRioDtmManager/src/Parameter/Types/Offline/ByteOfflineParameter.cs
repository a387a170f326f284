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
    /// Offline parameter type derived from <see cref="byte"/>.
    /// </summary>
    public class ByteOfflineParameter : OfflineValueParameter<byte>
	{
		/// <summary>
        /// Defines the ParameterTypeId.
        /// </summary>
        public static readonly string ParameterTypeId = "ByteOfflineType";

		/// <summary>
		/// Initializes a new instance of the <see cref="ByteOfflineParameter"/> class.
		/// </summary>
		/// <param name="valueSource">The valueSource<see cref="ValueSource"/></param>
		public ByteOfflineParameter(ValueSource valueSource) : 
				base(valueSource)
		{
		}

		/// <summary>
		/// Gets or sets the DistinctValues.
		/// </summary>
		public IEnumerable<DistinctValue<byte>> DistinctValues 
		{
			get
			{
				return this.GetInternalValue<ReadOnlyCollection<DistinctValue<byte>>>((ushort)ValuePropertyId.DistinctValues);
			}
			set
			{
				var copyValue = new ReadOnlyCollection<DistinctValue<byte>>(value.ToList());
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
			// Field order here is the storage format: display format, edit format, value, maximum,
			// minimum; ReadData must read in exactly this order.
			WriteNullable(binaryWriter, this.DisplayFormat);
			WriteNullable(binaryWriter, this.EditFormat);
			binaryWriter.Write(this.Value);
			binaryWriter.Write(this.MaximumValue);
			binaryWriter.Write(this.MinimumValue);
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
			// Formats are restored with false, unlike the property setters which pass true, so
			// loading does not behave like a user edit.
			this.SetValueByConstant((ushort)NumericalValuePropertyId.DisplayFormat, ReadNullable(binaryReader), false);
			this.SetValueByConstant((ushort)NumericalValuePropertyId.EditFormat, ReadNullable(binaryReader), false);
			// Value is set before the limits, so validation during loading may first compare it
			// against stale limits; the later limit setters recheck it.
			this.Value = binaryReader.ReadByte();
			this.MaximumValue = binaryReader.ReadByte();
			this.MinimumValue = binaryReader.ReadByte();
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
			try
			{
				// Convert.ToByte accepts any convertible input but throws on values outside
				// 0..255, such as 256 or -1, which surfaces as ArgumentException.
				this.Value = Convert.ToByte(value);
			}
			catch (Exception ex)
			{
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(byte)), "value", ex);
			}
		}

		/// <summary>
		/// Gets or sets the MaximumValue.
		/// </summary>
		public byte MaximumValue 
		{
			get
			{
				// Limits live under UIntOfflinePropertyId ids, which the template registers with
				// ByteType.
				return this.GetInternalValue<byte>((ushort)UIntOfflinePropertyId.MaximumValue);
			}
			set
			{
				this.SetInternalValue((ushort)UIntOfflinePropertyId.MaximumValue, value);
			}
		}

		/// <summary>
		/// Gets or sets the MinimumValue.
		/// </summary>
		public byte MinimumValue 
		{
			get
			{
				return this.GetInternalValue<byte>((ushort)UIntOfflinePropertyId.MinimumValue);
			}
			set
			{
				this.SetInternalValue((ushort)UIntOfflinePropertyId.MinimumValue, value);
			}
		}

		/// <summary>
		/// Method SetValueRange
		/// </summary>
		/// <param name="minimumValue">The minimumValue<see cref="byte"/></param>
		/// <param name="maximumValue">The maximumValue<see cref="byte"/></param>
		public void SetValueRange(byte minimumValue, byte maximumValue)
		{
			// NOTE: Do not throw exception for equality
			if (Comparer<byte>.Default.Compare(minimumValue, maximumValue) > 0)
			{ 
				throw new System.ArgumentException("minimumValue can't be greater than maximumValue.");
			}
			this.MinimumValue = minimumValue;
			this.MaximumValue = maximumValue;
		}

		/// <summary>
		/// Method ValidateInternal
		/// </summary>
		/// <param name="value">The value<see cref="byte"/></param>
		protected override void ValidateInternal(byte value)
		{
			Comparer<byte> comparer = Comparer<byte>.Default;

			// Both limits are inclusive; with 0 and 255 every byte is valid.
			if (comparer.Compare(value, this.MinimumValue) >= 0
				&& comparer.Compare(value, this.MaximumValue) <= 0)
			{
				this.SetValid ();
			}
			else
			{
				this.SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", this.MinimumValue, this.MaximumValue));
			}
		}
	}
}
