using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Model.Types.Numeric;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Describes any string type Online parameter.
    /// </summary>
    public class StringOnlineParameter : OnlineValueParameter<string>
    {
        #region public uint MaximumLength, MinimumLength

        /// <summary>
        /// Gets or sets maximum length of string data.
        /// </summary>
        /// <value>Maximum length.</value>
        public uint MaximumLength
        {
            get { return GetInternalValue<uint>(OnlineParameterProperties.MaximumLength); }
            set { SetInternalValue(OnlineParameterProperties.MaximumLength, value); }
        }

        /// <summary>
        /// Gets or sets minimum length of string data.
        /// </summary>
        /// <value>Minimum length.</value>
        public uint MinimumLength
        {
            get { return GetInternalValue<uint>(OnlineParameterProperties.MinimumLength); }
            set { SetInternalValue(OnlineParameterProperties.MinimumLength, value); }
        }

        #endregion

        #region public IEnumerable<DistinctValue<String>> DistinctValues

        /// <summary>
        /// Gets or sets a list of valid values.
        /// </summary>
        /// <value>The list of valid values or null.</value>
        public IEnumerable<DistinctValue<string>> DistinctValues
        {
            get { return GetInternalValue<ReadOnlyCollection<DistinctValue<string>>>(OnlineParameterProperties.DistinctValues); }
            set
            {
                // The setter stores its own read-only snapshot of the sequence, so later changes
                // to the caller's collection leave the stored list of valid values as it was. Null
                // is not accepted here, because ToList is called on it.
                var valueCopy = new ReadOnlyCollection<DistinctValue<string>>(value.ToList());
                SetInternalValue(OnlineParameterProperties.DistinctValues, valueCopy);
            }
        }

        #endregion

        #region public void SetLengthRange(uint minimumLength, uint maximumLength)

        /// <summary>
        /// Sets the minimum and maximum length being used by the parameter.
        /// </summary>
        /// <param name="minimumLength">The minimum length of the target string.</param>
        /// <param name="maximumLength">The maximum length of the target string; must not be 0.</param>
        /// <exception cref="ArgumentException"><c>minimumLength</c> is greater than <c>maximumLength</c> or <c>maximumLength</c> is 0.</exception>
        public void SetLengthRange(uint minimumLength, uint maximumLength)
        {
            // Equal bounds are allowed and fix the length to exactly one value, for example 8 to
            // 8.
            if (minimumLength > maximumLength)
                throw new ArgumentException(ExceptionTexts.StringParameter_SetLengthRange_minimumLength, "minimumLength");

            // A maximum of 0 is refused even when the minimum is also 0, so an empty range of
            // lengths can never be set here.
            if (maximumLength == 0)
                throw new ArgumentException(ExceptionTexts.StringParameter_SetLengthRange_maximumLength, "maximumLength");

            // The minimum is stored before the maximum. Each store may trigger validation, so the
            // value can briefly be checked against the new minimum and the old maximum.
            MinimumLength = minimumLength;
            MaximumLength = maximumLength;
        }

        /// <summary>
        /// Sets only the upper bound and resets the minimum length to 0.
        /// </summary>
        public void SetLengthRange(uint maximumLength)
        {
            SetLengthRange(0, maximumLength);
        }

        #endregion

        #region public override object GetValue()

        public override object GetValue()
        {
            return Value;
        }

        #endregion

        #region public override void SetValue(object value)

        public override void SetValue(object value)
        {
            // Only a real string is accepted, so null and other types both fail. Nothing is
            // converted.
            if (!(value is string))
                throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value");

            var val = ((string)value);
            Value = val;
        }
        #endregion

        /// <summary>
        /// A null string counts as length 0. It is valid only while MinimumLength is 0.
        /// </summary>
        protected override void ValidateInternal(string value)
        {
            // validate the length
            var length = value == null ? 0 : value.Length;
            // Both bounds are inclusive. For example, with the range 2 to 5, lengths 2 and 5 pass
            // and length 6 fails.
            if (length >= MinimumLength && length <= MaximumLength)
            {
                SetValid();
            }
            else
            {
                SetInvalid(String.Format("The string length should be within {0} to {1}."
                    , MinimumLength.ToString(CultureInfo.InvariantCulture)
                    , MaximumLength.ToString(CultureInfo.InvariantCulture)
                    ));
            }
        }

        public static readonly string ParameterTypeId = "StringOnlineType";
    }
}
