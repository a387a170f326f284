namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Model.Types.Common;
    using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
    using SydaRio.DtmManager.Parameter.Model.Types;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using SydaRio.DtmManager.Resources;

    /// <summary>
    /// Parameter of the <see cref="StringOnlineParameterTemplate"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Currently I have no idea about how to solve this.")]
    public class StringOnlineParameter : OnlineValueParameter<string>
    {
        public static readonly string ParameterTypeId = "StringOnlineType";

        /// <summary>
        /// Creates an instance of the <see cref="StringOnlineParameter"/>.
        /// </summary>
        /// <param name="valueSource">Parent value source of the parameter.</param>
        public StringOnlineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets or sets the maximum length of the string.
        /// </summary>
        public uint MaximumLength
        {
            // The length limits are unsigned, so a negative length cannot be stored.
            get { return this.GetInternalValue<uint>(PropertyIds.MaximumLength); }
            set { this.SetInternalValue(PropertyIds.MaximumLength, value); }
        }

        /// <summary>
        /// Gets or sets the minimum length of the string.
        /// </summary>
        public uint MinimumLength
        {
            get { return this.GetInternalValue<uint>(PropertyIds.MinimumLength); }
            set { this.SetInternalValue(PropertyIds.MinimumLength, value); }
        }

        /// <summary>
        /// Gets all distinct values of the parameter.
        /// </summary>
        public IEnumerable<DistinctValue<string>> DistinctValues
        {
            // The stored value is read back as the read-only collection the setter stores.
            get { return this.GetInternalValue<ReadOnlyCollection<DistinctValue<string>>>(PropertyIds.DistinctValues); }
            set
            {
                // ToList copies the given sequence. A null sequence makes ToList throw.
                var distinctValues = new ReadOnlyCollection<DistinctValue<string>>(value.ToList());
                this.SetInternalValue(PropertyIds.DistinctValues, distinctValues);
            }
        }

        /// <summary>
        /// Sets the minimum and maximum allowed length in one single call.
        /// </summary>
        /// <param name="minimumLength">The minimum allowed length as number of characters.</param>
        /// <param name="maximumLength">The maximum allowed length as number of characters.</param>
        /// <exception cref="ArgumentException">
        /// 	<para>If maximumLength is smaller than minimumLength.</para>
        ///     <para>- or -</para>
        ///     <para>if maximumLength is zero.</para>
        /// </exception>
        public void SetLengthRange(uint minimumLength, uint maximumLength)
        {
            // This check runs before the zero check, so arguments (5, 0) fail on minimumLength.
            // Arguments (0, 0) pass this check and then fail the next one.
            if (minimumLength > maximumLength)
            {
                throw new ArgumentException(ExceptionTexts.StringParameter_SetLengthRange_minimumLength, "minimumLength");
            }

            // A maximum of 0 is rejected even when the minimum is also 0, so at least one
            // character is always allowed.
            if (maximumLength == 0)
            {
                throw new ArgumentException(ExceptionTexts.StringParameter_SetLengthRange_maximumLength, "maximumLength");
            }

            // Both limits are assigned only after both checks pass.
            this.MinimumLength = minimumLength;
            this.MaximumLength = maximumLength;
        }

        /// <summary>
        /// Sets the maximum allowed value in one single call.
        /// </summary>
        /// <param name="maximumLength">The maximum allowed length as number of characters.</param>
        /// <exception cref="ArgumentException">If maximumLength is zero.</exception>
        public void SetLengthRange(uint maximumLength)
        {
            // This overload sets the minimum to 0, so the empty string is accepted and
            // maximumLength must be at least 1.
            this.SetLengthRange(0, maximumLength);
        }

        /// <overloads>
        /// <summary>
        /// Gets the value of the parameter.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Gets the value of the parameter as an <see cref="Object"/>.
        /// </summary>
        /// <returns>Returns the parameter value as <see cref="Object"/>.</returns>
        /// <remarks>This method is used for generic value access.</remarks>
        public override object GetValue()
        {
            return this.Value;
        }

        /// <overloads>
        /// <summary>
        /// Sets the value of the parameter.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Sets the value of the parameter as an <see cref="Object"/>.
        /// </summary>
        /// <param name="value">The value to be set.</param>
        /// <exception cref="System.ArgumentException">
        /// 	<para>
        /// The value cannot be converted into the internal representation of the type.
        /// </para>
        /// </exception>
        /// <remarks>
        /// This method is used for generic value access.
        /// </remarks>
        public override void SetValue(object value)
        {
            // Only an actual string is accepted, with no conversion. Null fails the is-check and
            // is rejected here.
            if (!(value is string))
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(string)), "value");
            }

            var stringValue = (string)value;
            this.Value = stringValue;
        }

        /// <summary>
        /// Validates the parameter internally.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        protected override void ValidateInternal(string value)
        {
            // A null value counts as length 0 here, so it is valid exactly when MinimumLength is
            // 0.
            var length = value == null ? 0 : value.Length;

            // Both length bounds are inclusive. With limits 2 and 5, "ab" and "abcde" are valid,
            // while "a" and "abcdef" are invalid.
            if (length >= this.MinimumLength && length <= this.MaximumLength)
            {
                this.SetValid();
            }
            else
            {
                // The same message token is used whether the string is too short or too long.
                this.SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_StringLengthToLong", this.MinimumLength, this.MaximumLength));
            }
        }
    }
}
