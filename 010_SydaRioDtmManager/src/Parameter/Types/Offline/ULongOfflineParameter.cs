namespace SydaRio.DtmManager.Parameter.Types.Offline
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;
	using System.Linq;
	using SydaRio.DtmManager.Globalization;
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
	using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
	using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
	using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
	using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
	using SydaRio.DtmManager.Parameter.Model.Types;
	using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
	using SydaRio.DtmManager.Parameter.Types.Core;
	using SydaRio.DtmManager.Resources;

	/// <summary>
	/// Class for unsigned long types offline parameters.
	/// </summary>
	public class ULongOfflineParameter : OfflineValueParameter<ulong> 
	{
		/// <summary>
		/// Identifier of the parameter type.
		/// </summary>
		public static readonly string ParameterTypeId = "ULongOfflineType";

		/// <summary>
		/// Initializes a new instance of the <see cref="ULongOfflineParameter"/> class.
		/// </summary>
		/// <param name="valueSource">The value source.</param>
		public ULongOfflineParameter(ValueSource valueSource) : base(valueSource) {}

		/// <summary>
		/// Gets or sets the distinct values.
		/// </summary>
		/// <value>
		/// The distinct values.
		/// </value>
		public IEnumerable<DistinctValue<ulong>> DistinctValues
		{
			// Returns the stored read-only collection as is, so callers cannot change the list
			// through this property.
			get { return GetInternalValue<ReadOnlyCollection<DistinctValue<ulong>>>(PropertyIds.DistinctValues); }
			// The input is copied with ToList before wrapping, so later changes to the caller's
			// sequence do not reach the stored list; a null value throws here from ToList.
			set { SetInternalValue(PropertyIds.DistinctValues, new ReadOnlyCollection<DistinctValue<ulong>>(value.ToList())); }
		}

		/// <summary>
		/// Gets or sets the display format.
		/// </summary>
		/// <value>
		/// The display format.
		/// </value>
		public string DisplayFormat
		{
			get { return GetInternalValue<string>(PropertyIds.DisplayFormat); }	
			// Stored as a constant through SetValueByConstant with the flag true, while ReadData
			// passes false for the same property.
			set { SetValueByConstant(PropertyIds.DisplayFormat, value, true); }	
		}

		/// <summary>
		/// Gets or sets the edit format.
		/// </summary>
		/// <value>
		/// The edit format.
		/// </value>
		public string EditFormat
		{
			get { return GetInternalValue<string>(PropertyIds.EditFormat); }	
			set { SetValueByConstant(PropertyIds.EditFormat, value, true); }	
		}

		/// <summary>
		/// Implement this method is serializing the type to a binary stream.
		/// </summary>
		/// <param name="binaryWriter">The binary writer.</param>
		/// <exception cref="ArgumentNullException">binaryWriter is a <c>null</c></exception>
		protected override void WriteData(BinaryWriter binaryWriter)
		{
			if(binaryWriter == null) { throw new ArgumentNullException("binaryWriter");}

			// The base fields must come first, because ReadData reads them back in exactly this
			// order.
			base.WriteData(binaryWriter);
			// Display format goes before edit format, and both go before the numbers; ReadData
			// expects this order.
			WriteNullable(binaryWriter, DisplayFormat);
			WriteNullable(binaryWriter, EditFormat);

			// Value, maximum, then minimum, each as 8 bytes; changing this order breaks reading of
			// streams written before.
			binaryWriter.Write(Value);
			binaryWriter.Write(MaximumValue);
			binaryWriter.Write(MinimumValue);
		}

		/// <summary>
		/// Override this method in inherited classes to deserialize the specific type from a binary stream.
		/// </summary>
		/// <param name="binaryReader">The binary reader.</param>
		/// <exception cref="ArgumentNullException">binaryReader is a <c>null</c></exception>
		protected override void ReadData(BinaryReader binaryReader)
		{
			if(binaryReader == null) { throw new ArgumentNullException("binaryReader");}

			// Reads the base fields first, mirroring WriteData, so the stream position lines up
			// for the fields below.
			base.ReadData(binaryReader);

			// The flag false here differs from the DisplayFormat setter, which passes true.
			SetValueByConstant(PropertyIds.DisplayFormat, ReadNullable(binaryReader), false);
			SetValueByConstant(PropertyIds.EditFormat, ReadNullable(binaryReader), false);

			// Value is set before the range is restored, so any check run on this assignment sees
			// the range left from before the read.
			Value = binaryReader.ReadUInt64();
			MaximumValue = binaryReader.ReadUInt64();
			// Minimum is read last, matching the write order of value, maximum, minimum.
			MinimumValue = binaryReader.ReadUInt64();
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>the parameter value</returns>
		public override object GetValue()
		{
			// The ulong is boxed, so callers get a copy and not a reference to the stored value.
			return this.Value;
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="value">The value.</param>
		public override void SetValue(object value)
		{
			// Convert.ToUInt64 accepts strings and other numeric types; a negative number or a
			// value above ulong.MaxValue throws OverflowException, e.g. -1.
			try
			{
				this.Value = Convert.ToUInt64(value);
			}
			catch (Exception e)
			{
				// Every conversion failure, including overflow and format errors, is rethrown as
				// one ArgumentException that keeps the original as its inner exception.
				throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(ulong)), "value", e);
			}
		}

		/// <summary>
		/// Gets or sets the maximum value.
		/// </summary>
		/// <value>
		/// The maximum value.
		/// </value>
		public ulong MaximumValue
		{
			get { return GetInternalValue<ulong>(PropertyIds.MaximumValue); }
			// No check against MinimumValue here; only SetValueRange enforces minimum <= maximum.
			set { SetInternalValue(PropertyIds.MaximumValue, value); }
		}


		/// <summary>
		/// Gets or sets the minimum value.
		/// </summary>
		/// <value>
		/// The minimum value.
		/// </value>
		public ulong MinimumValue
		{
			get { return GetInternalValue<ulong>(PropertyIds.MinimumValue); }
			set { SetInternalValue(PropertyIds.MinimumValue, value); }
		}

        /// <summary>
        /// Sets the value range.
        /// </summary>
        /// <param name="minimumValue">The minimum value.</param>
        /// <param name="maximumValue">The maximum value.</param>
        /// <exception cref="System.ArgumentException">minimumValue can't be greater than maximumValue.</exception>
        public void SetValueRange(ulong minimumValue, ulong maximumValue)
        {
            // Equal bounds are allowed, e.g. (5, 5) permits only the value 5.
            if(Comparer<ulong>.Default.Compare(minimumValue, maximumValue) > 0) { throw new ArgumentException("minimumValue can't be greater than maximumValue.");}
            // Both bounds are set only after the check passes, so a rejected call changes neither.
            this.MinimumValue = minimumValue;
            this.MaximumValue = maximumValue;
        }

		/// <summary>
		/// This method is called for internal validation of the new parameter value.
		/// </summary>
		/// <param name="value">The new value.</param>
		protected override void ValidateInternal(ulong value)
		{
			var comparer = Comparer<ulong>.Default;
			// Both bounds are inclusive: with range 10..20 the values 10 and 20 are valid and 21
			// is not.
			if (comparer.Compare(value, MinimumValue) >= 0 && comparer.Compare(value, MaximumValue) <= 0)
			{
				this.SetValid();
			}
			else
			{
				// The current bounds go into the message token so the text can show the allowed
				// range.
				this.SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", MinimumValue, MaximumValue));
			}
		}
	}
}
