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
    public class LongOnlineParameter : OnlineValueParameter<long>
    {
        /// <summary>
        /// This identifier is passed to LongOnlineParameterTemplate and ties the template to this
        /// class.
        /// </summary>
        public static readonly string ParameterTypeId = "LongOnlineType";

        /// <summary>
        /// Creates an instance of the <see cref="LongOnlineParameter"/>.
        /// </summary>
        /// <param name="valueSource">The value source to which the parameter belongs to.</param>
        public LongOnlineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets all distinct values of the parameter.
        /// </summary>
        public IEnumerable<DistinctValue<long>> DistinctValues
        {
            // The stored value is read back as the read-only collection the setter stores.
            get { return this.GetInternalValue<ReadOnlyCollection<DistinctValue<long>>>(PropertyIds.DistinctValues); }
            set
            {
                // ToList takes a copy of the sequence. A null sequence makes ToList throw, and
                // nothing is stored.
                var distinctValues = new ReadOnlyCollection<DistinctValue<long>>(value.ToList());
                this.SetInternalValue(PropertyIds.DistinctValues, distinctValues);
            }
        }

        /// <summary>
        /// Gets or sets the display format.
        /// </summary>
        public string DisplayFormat
        {
            get { return this.GetInternalValue<string>(PropertyIds.DisplayFormat); }
            // Set through SetValueByConstant with the flag true, like the other descriptive
            // properties.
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
                // Convert.ToInt64 accepts any convertible input: "42" gives 42, 3.5 gives 4
                // (rounded to even), and null gives 0. A UInt64 above Int64.MaxValue raises
                // OverflowException.
                this.Value = Convert.ToInt64(value);
            }
            catch (Exception ex)
            {
                // Conversion failures are rethrown as an ArgumentException for "value", with the
                // cause kept as the inner exception.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(long)), "value", ex);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value that the parameter allows to set as parameter value.
        /// </summary>
        public long MaximumValue
        {
            get
            {
                return this.GetInternalValue<long>(PropertyIds.MaximumValue);
            }

            set
            {
                // The setter does not check this value against MinimumValue. SetValueRange does.
                this.SetInternalValue(PropertyIds.MaximumValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum value that the parameter allows to set as parameter value.
        /// </summary>
        public long MinimumValue
        {
            get
            {
                return this.GetInternalValue<long>(PropertyIds.MinimumValue);
            }

            set
            {
                // The setter does not check this value against MaximumValue.
                this.SetInternalValue(PropertyIds.MinimumValue, value);
            }
        }

        /// <summary>
        /// Sets the minimum and maximum allowed value in one single call.
        /// </summary>
        /// <param name="minimumValue">The minimum allowed value.</param>
        /// <param name="maximumValue">The maximum allowed value.</param>
        /// <exception cref="ArgumentException">If minimumValue is greater than maximumValue.</exception>
        public void SetValueRange(long minimumValue, long maximumValue)
        {
            // The check runs before any assignment, so a rejected call changes neither limit.
            // Equal limits allow a single value.
            if (Comparer<long>.Default.Compare(minimumValue, maximumValue) > 0)
            {
                throw new ArgumentException("minimumValue can't be greater than maximumValue.");
            }

            // The minimum is written first, then the maximum.
            this.MinimumValue = minimumValue;
            this.MaximumValue = maximumValue;
        }

        /// <summary>
        /// Validates the parameter internally.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        protected override void ValidateInternal(long value)
        {
            var comparer = Comparer<long>.Default;
            // Both bounds are inclusive. With limits -5 and 5, the value -5 is valid and 6 is
            // invalid.
            if (comparer.Compare(value, this.MinimumValue) >= 0 && comparer.Compare(value, this.MaximumValue) <= 0)
            {
                this.SetValid();
            }
            else
            {
                // The current limits are passed to the message token for display.
                this.SetInvalid(new ResourceToken("dtmMANAGER3_Standard_Library", "Validation_ValueOutOfRange", this.MinimumValue, this.MaximumValue));
            }
        }
    }
}
