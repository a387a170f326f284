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
    using Enumerable=System.Linq.Enumerable;
    
    /// <summary>
    /// This is the component internal state of the TimeSpan Offline Device "off line" DTM parameter.
    /// </summary>
    /// <remarks>
    /// This specific variant of parameter represents parameters of base type TimeSpan of
    /// the DTM Parameter Model.
    /// </remarks>
    public class TimeSpanOfflineParameter : OfflineValueParameter<TimeSpan>
    {
        /// <summary>
        /// The unique identifier of this parameter type.
        /// </summary>
        /// <remarks>
        /// This can be used to register a parameter for this type with the
        /// <see cref="IParameterFactory"/>.
        /// </remarks>
        public static readonly string ParameterTypeId = "TimeSpanOfflineType";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueSource"> Value source of the parameter. </param>
        public TimeSpanOfflineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets or sets the distinct values.
        /// </summary>
        public IEnumerable<DistinctValue<TimeSpan>> DistinctValues
        {
            get
            {
                return
                    GetInternalValue<ReadOnlyCollection<DistinctValue<TimeSpan>>>((int) OfflinePropertyId.
                                                                               DistinctValues);
            }
            set
            {
                var distinctValues = new ReadOnlyCollection<DistinctValue<TimeSpan>>(value.ToList());
                SetInternalValue((int) OfflinePropertyId.DistinctValues, distinctValues);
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
            binaryWriter.Write(Value.Ticks);
            binaryWriter.Write(MaximumValue.Ticks);
            binaryWriter.Write(MinimumValue.Ticks);
        }

        protected override void ReadData(BinaryReader binaryReader)
        {
            if (binaryReader == null)
            {
                throw new ArgumentNullException("binaryReader");
            }

            base.ReadData(binaryReader);

            // Offline-specific data
            var value = new TimeSpan(binaryReader.ReadInt64());
            // Maximum is read before minimum to mirror WriteData; Value is assigned after both,
            // so its validation sees the stored range.
            MaximumValue = new TimeSpan(binaryReader.ReadInt64());
            MinimumValue = new TimeSpan(binaryReader.ReadInt64());
            Value = value;
        }

        /// <inheritdoc />
        public override object GetValue()
        {
            return Value;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentException">New value param must be of type TimeSpan.</exception>
        public override void SetValue(object value)
        {
            if (!(value is TimeSpan))
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(System.TimeSpan)), "value");
            }
            Value = (TimeSpan) value;
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        public TimeSpan MaximumValue
        {
            get { return GetInternalValue<TimeSpan>((int) OfflinePropertyId.MaximumValue); }
            set { SetInternalValue((int) OfflinePropertyId.MaximumValue, value); } // becomes dirty if changed
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public TimeSpan MinimumValue
        {
            get { return GetInternalValue<TimeSpan>((int) OfflinePropertyId.MinimumValue); }
            set { SetInternalValue((int) OfflinePropertyId.MinimumValue, value); } // becomes dirty if changed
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
        public void SetValueRange(TimeSpan minimumValue, TimeSpan maximumValue)
        {
            // Equal bounds are allowed and limit the value to exactly one TimeSpan.
            if (Comparer<TimeSpan>.Default.Compare(minimumValue, maximumValue) > 0)
            {
                throw new ArgumentException("minimumValue can't be greater than maximumValue.");
            }
            MinimumValue = minimumValue;
            MaximumValue = maximumValue;
        }

        protected override void ValidateInternal(TimeSpan value)
        {
            Comparer<TimeSpan> comparer = Comparer<TimeSpan>.Default;

            // Both bounds are inclusive; for example, with a range of 1 s to 10 s, both 1 s and 10
            // s are valid and 11 s is not.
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
