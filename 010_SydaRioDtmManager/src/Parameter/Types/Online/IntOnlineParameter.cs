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
    /// The parameter of a parameter type which manages online values.
    /// </summary>
    public class IntOnlineParameter : OnlineValueParameter<int>
    {
        /// <summary>
        /// This identifier is passed to the matching template's constructor, which ties the
        /// template to this parameter class.
        /// </summary>
        public static readonly string ParameterTypeId = "IntOnlineType";

        /// <summary>
        /// Creates an instance of the <see cref="IntOnlineParameter"/>.
        /// </summary>
        /// <param name="valueSource">The value source to which the parameter belongs to.</param>
        public IntOnlineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets all distinct values of the parameter.
        /// </summary>
        public IEnumerable<DistinctValue<int>> DistinctValues
        {
            // The stored value is read back as the read-only collection the setter stores.
            get { return this.GetInternalValue<ReadOnlyCollection<DistinctValue<int>>>(PropertyIds.DistinctValues); }
            set
            {
                // ToList copies the given sequence, so later changes to the caller's source do not
                // reach the parameter. A null sequence makes ToList throw before anything is
                // stored.
                var distinctValues = new ReadOnlyCollection<DistinctValue<int>>(value.ToList());
                this.SetInternalValue(PropertyIds.DistinctValues, distinctValues);
            }
        }

        /// <summary>
        /// Gets or sets the display format.
        /// </summary>
        public string DisplayFormat
        {
            get { return this.GetInternalValue<string>(PropertyIds.DisplayFormat); }
            // The formats are set through SetValueByConstant with the flag true, the same way as
            // every flag on OnlineParameter.
            set { this.SetValueByConstant(PropertyIds.DisplayFormat, value, true); }
        }

        /// <summary>
        /// Gets or sets the edit format.
        /// </summary>
        public string EditFormat
        {
            get { return this.GetInternalValue<string>(PropertyIds.EditFormat); }
            set { this.SetValueByConstant(PropertyIds.EditFormat, value, true); }
        }

        /// <summary>
        /// Gets the value of the parameter as an <see cref="Object"/>.
        /// </summary>
        /// <returns>Returns the parameter value as <see cref="Object"/>.</returns>
        /// <remarks>This method is used for generic value access.</remarks>
        public override object GetValue()
        {
            return this.Value;
        }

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
            try
            {
                // Convert.ToInt32 accepts any convertible input: "42" gives 42, 3.7 gives 4, 2.5
                // gives 2 (rounded to even), and null gives 0. A value above Int32.MaxValue raises
                // OverflowException, and text that is not a number raises FormatException.
                this.Value = Convert.ToInt32(value);
            }
            catch (Exception ex)
            {
                // Every conversion failure reaches the caller as an ArgumentException for "value",
                // with the original exception kept as the inner exception.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(int)), "value", ex);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value that the parameter allows to set as parameter value.
        /// </summary>
        public int MaximumValue
        {
            get
            {
                return this.GetInternalValue<int>(PropertyIds.MaximumValue);
            }

            set
            {
                // The setter does not compare against MinimumValue. Only SetValueRange enforces
                // that the minimum is not above the maximum.
                this.SetInternalValue(PropertyIds.MaximumValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum value that the parameter allows to set as parameter value.
        /// </summary>
        public int MinimumValue
        {
            get
            {
                return this.GetInternalValue<int>(PropertyIds.MinimumValue);
            }

            set
            {
                // The setter does not compare against MaximumValue.
                this.SetInternalValue(PropertyIds.MinimumValue, value);
            }
        }

        /// <summary>
        /// Sets the minimum and maximum allowed value in one single call.
        /// </summary>
        /// <param name="minimumValue">The minimum allowed value.</param>
        /// <param name="maximumValue">The maximum allowed value.</param>
        /// <exception cref="ArgumentException">If minimumValue is greater than maximumValue.</exception>
        public void SetValueRange(int minimumValue, int maximumValue)
        {
            // The check runs before either limit is assigned, so a rejected call leaves both
            // limits unchanged. Equal limits pass and allow exactly one value.
            if (Comparer<int>.Default.Compare(minimumValue, maximumValue) > 0)
            {
                throw new ArgumentException("minimumValue can't be greater than maximumValue.");
            }

            // The minimum is written before the maximum, so between the two writes the old maximum
            // pairs with the new minimum.
            this.MinimumValue = minimumValue;
            this.MaximumValue = maximumValue;
        }

        /// <summary>
        /// Validates the parameter internally.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        protected override void ValidateInternal(int value)
        {
            var comparer = Comparer<int>.Default;
            // Both bounds are inclusive. With limits 0 and 10, the values 0 and 10 are valid and
            // 11 is invalid.
            if (comparer.Compare(value, this.MinimumValue) >= 0 && comparer.Compare(value, this.MaximumValue) <= 0)
            {
                this.SetValid();
            }
            else
            {
                // The current limits go into the message token so the text can show the allowed
                // range.
                this.SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", this.MinimumValue, this.MaximumValue));
            }
        }
    }
}
