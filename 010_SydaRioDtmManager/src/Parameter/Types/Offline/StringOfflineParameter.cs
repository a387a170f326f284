using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Offline
{
    /// <summary>
    /// This is the component internal state of the String Offline Device "off line" DTM parameter.
    /// </summary>
    /// <remarks>
    /// This specific variant of parameter represents parameters of base type string of
    /// the DTM Parameter Model.
    /// </remarks>
    public class StringOfflineParameter : OfflineValueParameter<string>
    {
        /// <summary>
        /// The unique identifier of this parameter type.
        /// </summary>
        /// <remarks>
        /// This can be used to register a parameter for this type with the
        /// <see cref="IParameterFactory"/>.
        /// </remarks>
        public static readonly string ParameterTypeId = "StringOfflineType";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueSource"> Value source of the parameter. </param>
        public StringOfflineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets or sets the maximum number of characters acceptable as new parameter value.
        /// </summary>
        public uint MaximumLength
        {
            get { return GetInternalValue<uint>((int) OfflinePropertyId.MaximumLength); }
            set { SetInternalValue((int) OfflinePropertyId.MaximumLength, value); } // becomes dirty if changed
        }

        /// <summary>
        /// Gets or sets the minimum number of characters acceptable as new parameter value.
        /// </summary>
        public uint MinimumLength
        {
            get { return GetInternalValue<uint>((int) OfflinePropertyId.MinimumLength); }
            set { SetInternalValue((int) OfflinePropertyId.MinimumLength, value); } // becomes dirty if changed
        }

        /// <summary>
        /// Gets or sets the value range.
        /// </summary>
        public IEnumerable<DistinctValue<string>> DistinctValues
        {
            get { return GetInternalValue<ReadOnlyCollection<DistinctValue<string>>>((int) OfflinePropertyId.DistinctValues); }
            set
            {
                // ToList copies the sequence, so later changes to the caller's collection are not
                // seen; a null argument throws ArgumentNullException from ToList.
                var distinctValues = new ReadOnlyCollection<DistinctValue<string>>(value.ToList());
                SetInternalValue((int) OfflinePropertyId.DistinctValues, distinctValues);
            }
        }

        /// <summary>
        /// Set minimum and maximum length of string.
        /// </summary>
        /// <param name="minimumLength">
        /// The minimum Length.
        /// </param>
        /// <param name="maximumLength">
        /// The maximum Length.
        /// </param>
        public void SetLengthRange(uint minimumLength, uint maximumLength)
        {
            // A zero maximum is rejected even with a zero minimum, so an empty-only range cannot
            // be set here; the individual property setters do not check this.
            if (minimumLength > maximumLength)
            {
                throw new ArgumentException(ExceptionTexts.StringParameter_SetLengthRange_minimumLength, "minimumLength");
            }
            if (maximumLength == 0)
            {
                throw new ArgumentException(ExceptionTexts.StringParameter_SetLengthRange_maximumLength, "maximumLength");
            }
            MinimumLength = minimumLength;
            MaximumLength = maximumLength;
        }

        /// <summary>
        /// Set maximum length of string.
        /// </summary>
        /// <param name="maximumLength">
        /// The maximum Length.
        /// </param>
        public void SetLengthRange(uint maximumLength)
        {
            // A minimum of 0 allows the empty string, and a null value counts as length 0 in
            // ValidateInternal.
            SetLengthRange(0, maximumLength);
        }

        protected override void WriteData(BinaryWriter binaryWriter)
        {
            base.WriteData(binaryWriter);
            // Value is written with a null flag, so a null string survives a round trip; the
            // limits follow as two 32-bit unsigned integers.
            WriteNullable(binaryWriter, Value);
            binaryWriter.Write(MinimumLength);
            binaryWriter.Write(MaximumLength);
        }

        protected override void ReadData(BinaryReader binaryReader)
        {
            base.ReadData(binaryReader);
            // Value is assigned before the limits, so any validation triggered by this assignment
            // sees the old limits until both lengths are read.
            Value = ReadNullable(binaryReader);
            MinimumLength = binaryReader.ReadUInt32();
            MaximumLength = binaryReader.ReadUInt32();
        }

        /// <inheritdoc />
        public override object GetValue()
        {
            return Value;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentException">New value param must be of type string.</exception>
        public override void SetValue(object value)
        {
            // A null argument fails the is-check and throws, so SetValue cannot set a null string
            // even though Value itself accepts null.
            if (!(value is string))
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(string)), "value");
            }
            var str = (string)value;
            Value = str;
        }

        protected override void ValidateInternal(string value)
        {
            // Worked example: with limits 2 and 5, "ab" (2) and "abcde" (5) are valid, while "a"
            // and "abcdef" are invalid; null counts as 0.
            int length = (null == value) ? 0 : value.Length;
            if ((length >= MinimumLength) && (length <= MaximumLength))
            {
                SetValid();
            }
            else
            {
                // The same error token is used whether the value is too short or too long.
                SetInvalid(new ResourceToken(
                    "dtmMANAGER3_Standard_Library", "Validation_StringLengthToLong",
                    MinimumLength, MaximumLength));
            }
        }
    }
}
