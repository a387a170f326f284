/*
 * Holds a UInt64 online value with inclusive minimum and maximum bounds, a distinct-value list and
 * two format strings. SetValue converts its argument with Convert.ToUInt64 and wraps any
 * conversion failure in ArgumentException. When the base dispatches a change to the value, the
 * limits or the lengths, ValidateInternal checks Value against the bounds and records the outcome
 * through SetValid or SetInvalid. DisplayFormat and EditFormat are written through
 * SetValueByConstant, while the other properties use SetInternalValue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Describes any UInt64 type online parameter.
    /// </summary>
    public class ULongOnlineParameter : OnlineValueParameter<UInt64>
    {
        #region public IEnumerable<DistinctValue<UInt64>> DistinctValues

        public IEnumerable<DistinctValue<UInt64>> DistinctValues
        {
            get { return GetInternalValue<ReadOnlyCollection<DistinctValue<UInt64>>>(OnlineParameterProperties.DistinctValues); }
            set
            {
                // ToList copies the sequence, so the stored list does not follow later changes to
                // the caller's collection.
                var valueCopy = new ReadOnlyCollection<DistinctValue<UInt64>>(value.ToList());
                SetInternalValue(OnlineParameterProperties.DistinctValues, valueCopy);
            }
        }
        #endregion
        #region public string DisplayFormat

        public string DisplayFormat
        {
            get { return GetInternalValue<string>(OnlineParameterProperties.DisplayFormat); }
            set { SetValueByConstant(OnlineParameterProperties.DisplayFormat, value, true); }
        }
        #endregion

        #region public string EditFormat

        public string EditFormat
        {
            // Id 22 must match the slot that ULongOnlineParameterTemplate registers, or reads and
            // writes here have no slot to use.
            get { return GetInternalValue<string>(22); }
            set { SetValueByConstant(22, value, true); }
        }
        #endregion


        #region member: GetValue, SetValue

        public override object GetValue()
        {
            return Value;
        }
        public override void SetValue(object value)
        {
            try
            {
                // The conversion accepts many input types. For example, 5 becomes 5 and "12"
                // becomes 12. A double is rounded to the nearest integer, with halves going to
                // even, so 2.5 becomes 2. Null becomes 0, while -1 and 1e20 both overflow the
                // UInt64 range, and "x" fails to parse.
                Value = Convert.ToUInt64(value);
            }
            catch (Exception ex)
            {
                // The conversion error is kept as the inner exception.
                throw new ArgumentException(Resources.ExceptionTexts.SetValue_Value_InvalidType, "value", ex);
            }
        }
        #endregion

        #region public T MaximumValue

        /// <summary>
        /// Gets or sets maximum value of this online parameter.
        /// </summary>
        /// <value>Maximum value.</value>
        public UInt64 MaximumValue
        {
            get { return GetInternalValue<UInt64>(OnlineParameterProperties.MaximumValue); }
            set { SetInternalValue(OnlineParameterProperties.MaximumValue, value); }
        }
        #endregion

        #region public T MinimumValue

        /// <summary>
        /// Gets or sets minimum value of this online parameter.
        /// </summary>
        /// <value>Minimum value.</value>
        public UInt64 MinimumValue
        {
            get { return GetInternalValue<UInt64>(OnlineParameterProperties.MinimumValue); }
            set { SetInternalValue(OnlineParameterProperties.MinimumValue, value); }
        }
        #endregion
        #region public void SetValueRange(UInt64 minimumValue, UInt64 maximumValue)

        /// <summary>
        /// Sets the minimum and maximum value being used by the parameter.
        /// </summary>
        public void SetValueRange(UInt64 minimumValue, UInt64 maximumValue)
        {
            var comparer = Comparer<UInt64>.Default;
            // Equal bounds are allowed. A minimum of 100 with a maximum of 50 throws, and neither
            // bound changes.
            if (comparer.Compare(minimumValue, maximumValue) > 0)
                throw new ArgumentException("minimumValue can't be greater than maximumValue.");

            // The minimum is stored first, so for a moment the new minimum sits beside the old
            // maximum.
            MinimumValue = minimumValue;
            MaximumValue = maximumValue;
        }
        #endregion
        #region protected override void ValidateInternal(UInt64 value)

        /// <summary>
        /// Validates the given value against the limits set by <c>SetValueRange()</c>.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        protected override void ValidateInternal(UInt64 value)
        {
            var comparer = Comparer<UInt64>.Default;
            // Both bounds are inclusive. With bounds of 0 and 1000, a value of 1000 is valid and
            // 1001 is invalid.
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
        public static readonly string ParameterTypeId = "ULongOnlineType";
    }
}
