namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;
	using System.Linq;
	using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
	using SydaRio.DtmManager.Parameter.Types.Core;
	using SydaRio.DtmManager.Resources;
	
    /// <summary>
    /// Offline parameter type derived from <see cref="BitArray"/>.
    /// </summary>
    public class BinaryBitArrayOfflineParameter : OfflineValueParameter<BitArray>
	{
		/// <summary>
        /// Defines the ParameterTypeId.
        /// </summary>
        public static readonly string ParameterTypeId = "BinaryBitArrayOfflineType";

		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryBitArrayOfflineParameter"/> class.
		/// </summary>
		/// <param name="valueSource">The valueSource<see cref="ValueSource"/></param>
		public BinaryBitArrayOfflineParameter(ValueSource valueSource) : 
				base(valueSource)
		{
		}

		/// <summary>
		/// Method WriteData
		/// </summary>
		/// <param name="binaryWriter">The binaryWriter<see cref="BinaryWriter"/></param>
		protected override void WriteData(BinaryWriter binaryWriter)
		{
			if (binaryWriter == null)
			{
				throw new ArgumentNullException("binaryWriter");
			}
			base.WriteData(binaryWriter);

			int bitsLength = Value.Count;
			// Bits are packed into whole bytes, rounding up: 10 bits need (10 + 7) / 8 = 2 bytes,
			// 0 bits need 0 bytes.
			byte[] bytes = new byte[(bitsLength + 7) / 8];
			Value.CopyTo(bytes, 0);

			// The bit count is written before the bytes because the byte count alone cannot tell 9
			// bits from 16; ReadData depends on this order.
			binaryWriter.Write(bitsLength);
			binaryWriter.Write(bytes);
		}

		/// <summary>
		/// Method ReadData
		/// </summary>
		/// <param name="binaryReader">The binaryReader<see cref="BinaryReader"/></param>
		protected override void ReadData(BinaryReader binaryReader)
		{
			if (binaryReader == null)
			{
				throw new ArgumentNullException("binaryReader");
			}
			base.ReadData(binaryReader);

			// Reading must mirror WriteData: bit count first, then the rounded-up number of bytes.
			int bitsLength = binaryReader.ReadInt32();
			int bytesLength = (bitsLength + 7) / 8;
			byte[] bytes = binaryReader.ReadBytes(bytesLength);

			// Setting Length trims the padding bits from the last byte, so 10 stored bits come
			// back as 10, not 16.
			this.Value = new BitArray(bytes) { Length = bitsLength };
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
			if (!(value is BitArray))
			{
				throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(System.Collections.BitArray)), "value");
			}
			this.Value = (BitArray)value;
		}

		/// <summary>
		/// Gets or sets the DistinctValues.
		/// </summary>
		public IEnumerable<DistinctValue<BitArray>> DistinctValues 
		{
			get
			{
				return this.GetInternalValue<ReadOnlyCollection<DistinctValue<BitArray>>>((ushort)ValuePropertyId.DistinctValues);
			}
			set
			{
				var copyValue = new ReadOnlyCollection<DistinctValue<BitArray>>(value.ToList());
				this.SetInternalValue((ushort)ValuePropertyId.DistinctValues, copyValue);
			}
		}
	}
}
