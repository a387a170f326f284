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
    public class TimeSpanOnlineParameter : OnlineValueParameter<TimeSpan>
    {
        /// <summary>
        /// This identifier is passed to TimeSpanOnlineParameterTemplate and ties the template to
        /// this class.
        /// </summary>
        public static readonly string ParameterTypeId = "TimeSpanOnlineType";

        /// <summary>
        /// Creates an instance of the <see cref="TimeSpanOnlineParameter"/>.
        /// </summary>
        /// <param name="valueSource">The value source to which the parameter belongs to.</param>
        public TimeSpanOnlineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets all distinct values of the parameter.
        /// </summary>
        public IEnumerable<DistinctValue<TimeSpan>> DistinctValues
        {
            // The stored value is read back as the read-only collection the setter stores.
            get { return this.GetInternalValue<ReadOnlyCollection<DistinctValue<TimeSpan>>>(PropertyIds.DistinctValues); }
            set
            {
                // ToList copies the given sequence. A null sequence makes ToList throw.
                var distinctValues = new ReadOnlyCollection<DistinctValue<TimeSpan>>(value.ToList());
                this.SetInternalValue(PropertyIds.DistinctValues, distinctValues);
            }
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
            // Only a boxed TimeSpan is accepted, with no conversion, so a tick count given as a
            // long, or a string, is rejected.
            if (!(value is TimeSpan))
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ExceptionTexts.SetValue_Value_InvalidType, value, typeof(System.TimeSpan)), "value");
            }

            this.Value = (TimeSpan)value;
        }

        /// <summary>
        /// Gets or sets the maximum value that the parameter allows to set as parameter value.
        /// </summary>
        public TimeSpan MaximumValue
        {
            get
            {
                return this.GetInternalValue<TimeSpan>(PropertyIds.MaximumValue);
            }

            set
            {
                // The setter does not compare against MinimumValue. Only SetValueRange does.
                this.SetInternalValue(PropertyIds.MaximumValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum value that the parameter allows to set as parameter value.
        /// </summary>
        public TimeSpan MinimumValue
        {
            get
            {
                return this.GetInternalValue<TimeSpan>(PropertyIds.MinimumValue);
            }

            set
            {
                this.SetInternalValue(PropertyIds.MinimumValue, value);
            }
        }

        /// <summary>
        /// Sets the minimum and maximum allowed value in one single call.
        /// </summary>
        /// <param name="minimumValue">The minimum allowed value.</param>
        /// <param name="maximumValue">The maximum allowed value.</param>
        /// <exception cref="ArgumentException">If minimumValue is greater than maximumValue.</exception>
        public void SetValueRange(TimeSpan minimumValue, TimeSpan maximumValue)
        {
            // The check runs before any assignment, so a rejected call changes neither limit.
            if (Comparer<TimeSpan>.Default.Compare(minimumValue, maximumValue) > 0)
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
        protected override void ValidateInternal(TimeSpan value)
        {
            var comparer = Comparer<TimeSpan>.Default;
            // Both bounds are inclusive. With limits of 1 and 10 seconds, exactly 10 seconds is
            // valid and 10.5 seconds is invalid.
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
