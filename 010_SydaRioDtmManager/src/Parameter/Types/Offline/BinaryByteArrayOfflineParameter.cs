namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using SydaRio.DtmManager.Resources;
	
    /// <summary>
    /// Offline parameter type derived from <see cref="byte[]"/>.
    /// </summary>
    public class BinaryByteArrayOfflineParameter : OfflineValueParameter<byte[]>
	{
		/// <summary>
        /// Defines the ParameterTypeId.
        /// </summary>
        public static readonly string ParameterTypeId = "BinaryByteArrayOfflineType";

		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryByteArrayOfflineParameter"/> class.
		/// </summary>
		/// <param name="valueSource">The valueSource<see cref="ValueSource"/></param>
		public BinaryByteArrayOfflineParameter(ValueSource valueSource) : 
				base(valueSource)
		{
		}

		/// <summary>
		/// Gets or sets the DistinctValues.
		/// </summary>
		public IEnumerable<DistinctValue<byte[]>> DistinctValues 
		{
			get
			{
				return this.GetInternalValue<ReadOnlyCollection<DistinctValue<byte[]>>>((ushort)ValuePropertyId.DistinctValues);
			}
			set
			{
				// Only the list of choices is copied; the byte arrays inside each choice are still
				// the caller's instances.
				var copyValue = new ReadOnlyCollection<DistinctValue<byte[]>>(value.ToList());
				this.SetInternalValue((ushort)ValuePropertyId.DistinctValues, copyValue);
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
				throw new ArgumentNullException("binaryWriter");
			}
			base.WriteData(binaryWriter);
			// The length prefix is needed because the raw bytes carry no length of their own; a
			// null Value throws here.
			binaryWriter.Write(this.Value.Length);
			binaryWriter.Write(this.Value);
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
			// ReadBytes may return fewer bytes than requested if the stream ends early, giving a
			// shorter value without error.
			int valueLength = binaryReader.ReadInt32();
			this.Value = binaryReader.ReadBytes(valueLength);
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
			if (!(value is byte[]))
			{
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(byte[])), "value");
			}
			// The array is stored as given, not copied, so the caller keeps a reference to the
			// stored value.
			this.Value = (byte[])value;
		}
	}
}
