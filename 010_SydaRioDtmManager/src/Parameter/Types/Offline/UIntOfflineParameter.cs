using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This is the component internal state of the UInt Offline Device "off line" DTM parameter.
    /// </summary>
    /// <remarks>
    /// This specific variant of parameter represents parameters of base type UInt of
    /// the DTM Parameter Model.
    /// </remarks>
    public class UIntOfflineParameter : OfflineValueParameter<uint>
    {
        /// <summary>
        /// The unique identifier of this parameter type.
        /// </summary>
        /// <remarks>
        /// This can be used to register a parameter for this type with the
        /// <see cref="IParameterFactory"/>.
        /// </remarks>
        public static readonly string ParameterTypeId = "UIntOfflineType";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueSource"> Value source of the parameter. </param>
        public UIntOfflineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets or sets the distinct values.
        /// </summary>
        public IEnumerable<DistinctValue<uint>> DistinctValues
        {
            get
            {
                return
                    GetInternalValue<ReadOnlyCollection<DistinctValue<uint>>>((int) OfflinePropertyId.
                                                                               DistinctValues);
            }
            set
            {
                var distinctValues = new ReadOnlyCollection<DistinctValue<uint>>(value.ToList());
                SetInternalValue((int) OfflinePropertyId.DistinctValues, distinctValues);
            }
        }

        /// <summary>
        /// Gets or sets the display format string. Applications shall invoke the format string
        /// when a parameter is not being edited.
        /// </summary>
        public string DisplayFormat
        {
            get { return GetInternalValue<string>((int) OfflinePropertyId.DisplayFormat); }
            set { SetValueByConstant((int) OfflinePropertyId.DisplayFormat, value, true); }
        }

        /// <summary>
        /// Gets or sets the edit format string. Applications shall invoke the format string when
        /// a parameter is being edited.
        /// </summary>
        public string EditFormat
        {
            get { return GetInternalValue<string>((int) OfflinePropertyId.EditFormat); }
            set { SetValueByConstant((int) OfflinePropertyId.EditFormat, value, true); }
        }

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            try
            {
                // Convert.ToUInt32 accepts strings and other numeric types, so "42" or 42L
                // succeed; negative or too-large values throw OverflowException, which is wrapped
                // together with any other failure.
                Value = Convert.ToUInt32(value);
            } catch (Exception exception)
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(uint)), "value", exception);
            }
        }

        protected override void WriteData(BinaryWriter binaryWriter)
        {
            if (binaryWriter == null)
            {
                throw new ArgumentNullException("binaryWriter");
            }

            base.WriteData(binaryWriter);

            // Offline-specific data
            WriteNullable(binaryWriter, DisplayFormat);
            WriteNullable(binaryWriter, EditFormat);

            // Three 4-byte values are written in the order value, maximum, minimum, matching the
            // TimeSpan layout.
            binaryWriter.Write(Value);
            binaryWriter.Write(MaximumValue);
            binaryWriter.Write(MinimumValue);
        }

        protected override void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null)
            {
                throw new ArgumentNullException("binaryReader");
            }

            base.ReadData(binaryReader);

            // Offline-specific data
            SetValueByConstant((int) OfflinePropertyId.DisplayFormat, ReadNullable(binaryReader), false);
            SetValueByConstant((int) OfflinePropertyId.EditFormat, ReadNullable(binaryReader), false);

            Value = binaryReader.ReadUInt32();
            MaximumValue = binaryReader.ReadUInt32();
            MinimumValue = binaryReader.ReadUInt32();
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        public uint MaximumValue
        {
            get { return GetInternalValue<uint>((int) OfflinePropertyId.MaximumValue); }
            set { SetInternalValue((int) OfflinePropertyId.MaximumValue, value); } // becomes dirty if changed
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public uint MinimumValue
        {
            get { return GetInternalValue<uint>((int)OfflinePropertyId.MinimumValue); }
            set { SetInternalValue((int)OfflinePropertyId.MinimumValue, value); } // becomes dirty if changed
        }

        /// <summary>
        /// Set minimum and maximum value for range validation.
        /// </summary>
        /// <param name="minimumValue">
        /// Minimum value.
        /// </param>
        /// <param name="maximumValue">
        /// Maximum value.
        /// </param>
        public void SetValueRange(uint minimumValue, uint maximumValue)
        {
            if (Comparer<uint>.Default.Compare(minimumValue, maximumValue) > 0)
            {
                throw new ArgumentException("minimumValue can't be greater than maximumValue.");
            }
            MinimumValue = minimumValue;
            MaximumValue = maximumValue;
        }

        protected override void ValidateInternal(uint value)
        {
            Comparer<uint> comparer = Comparer<uint>.Default;

            // Both bounds are inclusive; for example, with a range of 10 to 20, 10 and 20 are
            // valid and 21 is invalid.
            if ((comparer.Compare(value, MinimumValue) >= 0) && (comparer.Compare(value, MaximumValue) <= 0))
            {
                SetValid();
            } else
            {
                SetInvalid(new ResourceToken(
                    "dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", 
                    MinimumValue, MaximumValue));
            }
        }
    }
}
