/*
 * Holds a UInt32 online value with inclusive minimum and maximum bounds, a distinct-value list and
 * two format strings. SetValue converts its argument with Convert.ToUInt32 instead of requiring an
 * exact type, and wraps any conversion failure in ArgumentException. When the base dispatches a
 * change to the value, the limits or the lengths, ValidateInternal checks Value against the bounds
 * and records the outcome through SetValid or SetInvalid. DisplayFormat and EditFormat are written
 * through SetValueByConstant, while the other properties use SetInternalValue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Describes any UInt32 type online parameter.
    /// </summary>
    public class UIntOnlineParameter : OnlineValueParameter<UInt32>
    {
        #region public IEnumerable<DistinctValue<TInValueType>> DistinctValues

        public IEnumerable<DistinctValue<UInt32>> DistinctValues
        {
            get { return GetInternalValue<ReadOnlyCollection<DistinctValue<UInt32>>>(OnlineParameterProperties.DistinctValues); }
            set
            {
                // ToList copies the sequence, so the stored list does not follow later changes to
                // the caller's collection.
                var valueCopy = new ReadOnlyCollection<DistinctValue<UInt32>>(value.ToList());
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
            // Id 22 must match the slot that UIntOnlineParameterTemplate registers, or reads and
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
                // The conversion accepts many input types. For example, 42L becomes 42 and "7"
                // becomes 7. A double is rounded to the nearest integer, with halves going to
                // even, so 2.5 becomes 2. Null becomes 0, while -1 overflows and "abc" fails to
                // parse.
                Value = Convert.ToUInt32(value);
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
        public UInt32 MaximumValue
        {
            get { return GetInternalValue<UInt32>(OnlineParameterProperties.MaximumValue); }
            set { SetInternalValue<UInt32>(OnlineParameterProperties.MaximumValue, value); }
        }
        #endregion

        #region public T MinimumValue

        /// <summary>
        /// Gets or sets minimum value of this online parameter.
        /// </summary>
        /// <value>Minimum value.</value>
        public UInt32 MinimumValue
        {
            get { return GetInternalValue<UInt32>(OnlineParameterProperties.MinimumValue); }
            set { SetInternalValue<UInt32>(OnlineParameterProperties.MinimumValue, value); }
        }
        #endregion
        #region public void SetRange(T minimumValue, T maximumValue)

        public void SetValueRange(UInt32 minimumValue, UInt32 maximumValue)
        {
            var comparer = Comparer<UInt32>.Default;
            // Equal bounds are allowed. A minimum of 20 with a maximum of 10 throws, and neither
            // bound changes.
            if (comparer.Compare(minimumValue, maximumValue) > 0)
                throw new ArgumentException("minimumValue can't be greater than maximumValue.");

            // The minimum is stored first, so for a moment the new minimum sits beside the old
            // maximum.
            MinimumValue = minimumValue;
            MaximumValue = maximumValue;
        }
        #endregion
        #region protected override void ValidateInternal(T value)

        /// <summary>
        /// Validates the given value against the limits set by <c>SetValueRange()</c>.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        protected override void ValidateInternal(UInt32 value)
        {
            var comparer = Comparer<UInt32>.Default;
            // Both bounds are inclusive. With bounds of 10 and 20, a value of 20 is valid and 21
            // is invalid.
            if (comparer.Compare(value, MinimumValue) >= 0 && comparer.Compare(value, MaximumValue) <= 0)
            {
                SetValid();
            }
            else
            {
                SetInvalid(String.Format("The value should be within {0} to {1}.", MinimumValue, MaximumValue));
            }
        }
        #endregion

        /// <summary>
        /// Passed to the template's base constructor to pair the template with this parameter type.
        /// </summary>
        public static readonly string ParameterTypeId = "UIntOnlineType";
    }
}
