/*
 * Holds a TimeSpan online value with inclusive minimum and maximum bounds and an optional list of
 * distinct values, each kept in a property slot by id. SetValue accepts only a boxed TimeSpan.
 * When the base OnlineValueParameter dispatches a change to the value, the limits or the lengths,
 * it calls ValidateInternal with the current Value. That check marks the parameter valid or
 * invalid through SetValid and SetInvalid. SetValueRange sets both bounds together after checking
 * their order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Model.Types;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Describes any TimeSpan type online parameter.
    /// </summary>
    public class TimeSpanOnlineParameter : OnlineValueParameter<TimeSpan>
    {
        #region public IEnumerable<DistinctValue<TimeSpan>> DistinctValues

        public IEnumerable<DistinctValue<TimeSpan>> DistinctValues
        {
            get { return GetInternalValue<ReadOnlyCollection<DistinctValue<TimeSpan>>>(OnlineParameterProperties.DistinctValues); }
            set
            {
                // ToList copies the sequence, so the stored list does not follow later changes to
                // the caller's collection.
                var valueCopy = new ReadOnlyCollection<DistinctValue<TimeSpan>>(value.ToList());
                SetInternalValue(OnlineParameterProperties.DistinctValues, valueCopy);
            }
        }
        #endregion
        #region member: GetValue, SetValue

        public override object GetValue()
        {
            return Value;
        }
        public override void SetValue(object value)
        {
            // Only a boxed TimeSpan passes. Null and other types, such as a tick count, are
            // rejected.
            if (!(value is TimeSpan))
                throw new ArgumentException(Resources.ExceptionTexts.SetValue_Value_InvalidType, "value");

            var typedValue = (TimeSpan)value;
            Value = typedValue;
        }
        #endregion
        #region public T MaximumValue

        /// <summary>
        /// Gets or sets maximum value of this online parameter.
        /// </summary>
        /// <value>Maximum value.</value>
        public TimeSpan MaximumValue
        {
            get { return GetInternalValue<TimeSpan>(OnlineParameterProperties.MaximumValue); }
            set { SetInternalValue(OnlineParameterProperties.MaximumValue, value); }
        }
        #endregion
        #region public T MinimumValue

        /// <summary>
        /// Gets or sets minimum value of this online parameter.
        /// </summary>
        /// <value>Minimum value.</value>
        public TimeSpan MinimumValue
        {
            get { return GetInternalValue<TimeSpan>(OnlineParameterProperties.MinimumValue); }
            set { SetInternalValue(OnlineParameterProperties.MinimumValue, value); }
        }
        #endregion
        #region public void SetValueRange(TimeSpan minimumValue, TimeSpan maximumValue)

        public void SetValueRange(TimeSpan minimumValue, TimeSpan maximumValue)
        {
            var comparer = Comparer<TimeSpan>.Default;
            // Equal bounds are allowed. A minimum of 5 seconds with a maximum of 2 seconds throws,
            // and neither bound changes.
            if (comparer.Compare(minimumValue, maximumValue) > 0)
                throw new ArgumentException("minimumValue can't be greater than maximumValue.");

            // The minimum is stored before the maximum, so for a moment the new minimum sits
            // beside the old maximum.
            MinimumValue = minimumValue;
            MaximumValue = maximumValue;
        }
        #endregion
        #region protected override void ValidateInternal(TimeSpan value)

        /// <summary>
        /// Validates the given value against the limits set by <c>SetValueRange()</c>.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        protected override void ValidateInternal(TimeSpan value)
        {
            var comparer = Comparer<TimeSpan>.Default;
            // Both bounds are inclusive. With bounds of 1 s and 10 s, a value of 10 s is valid and
            // 11 s is invalid.
            if (comparer.Compare(value, MinimumValue) >= 0 && comparer.Compare(value, MaximumValue) <= 0)
            {
                SetValid();
            }
            else
            {
                // The error text names both current bounds.
                SetInvalid(String.Format("The value should be within {0} to {1}.", MinimumValue, MaximumValue));
            }
        }
        #endregion

        /// <summary>
        /// Passed to the template's base constructor to pair the template with this parameter type.
        /// </summary>
        public static readonly string ParameterTypeId = "TimeSpanOnlineType";
    }


}
