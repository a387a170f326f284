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
    /// Offline parameter type derived from <see cref="bool"/>.
    /// </summary>
    public class BoolOfflineParameter : OfflineValueParameter<bool>
	{
		/// <summary>
        /// Defines the ParameterTypeId.
        /// </summary>
        public static readonly string ParameterTypeId = "BoolOfflineType";

		/// <summary>
		/// Initializes a new instance of the <see cref="BoolOfflineParameter"/> class.
		/// </summary>
		/// <param name="valueSource">The valueSource<see cref="ValueSource"/></param>
		public BoolOfflineParameter(ValueSource valueSource) : 
				base(valueSource)
		{
		}


		/// <summary>
		/// Gets or sets the DistinctValues.
		/// </summary>
		public IEnumerable<DistinctValue<bool>> DistinctValues 
		{
			get
			{
				return this.GetInternalValue<ReadOnlyCollection<DistinctValue<bool>>>((ushort)ValuePropertyId.DistinctValues);
			}
			set
			{
				// The choices are copied into a new list so later changes to the caller's sequence
				// do not affect the stored set.
				var copyValue = new ReadOnlyCollection<DistinctValue<bool>>(value.ToList());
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
			// Only the base data and one boolean are written; no range or format exists for this
			// kind.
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
			// Must read exactly what WriteData wrote, in the same order, or the following data
			// will be misaligned.
			this.Value = binaryReader.ReadBoolean();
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
			if (!(value is bool))
			{
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(bool)), "value");
			}
			// Only a real bool is accepted; values like 1 or "true" are rejected instead of
			// converted.
			this.Value = (bool)value;
		}
	}
}
