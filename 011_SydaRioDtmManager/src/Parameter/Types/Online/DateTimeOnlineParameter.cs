using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Class represents an online parameter.
    /// </summary>
    public class DateTimeOnlineParameter : OnlineValueParameter<DateTime>
    {
        /// <summary>
        /// The identifier of the parameter type.
        /// </summary>
        public static readonly String ParameterTypeId = "DateTimeOnlineType";

        /// <summary>
        /// Gets or sets the distinct values.
        /// </summary>
        /// <value>The distinct values.</value>
        public IEnumerable<DistinctValue<DateTime>> DistinctValues
        {
            get { return this.GetInternalValue<ReadOnlyCollection<DistinctValue<DateTime>>>((Int32)DateTimeOnlineParameter.PropertyIds.DistinctValues); }
            set
            {
                // ToList copies the caller's sequence; a null value throws ArgumentNullException.
                ReadOnlyCollection<DistinctValue<DateTime>> localValue = new ReadOnlyCollection<DistinctValue<DateTime>>(value.ToList());
                this.SetInternalValue((Int32)DateTimeOnlineParameter.PropertyIds.DistinctValues, localValue);
            }
        }

        /// <summary>
        /// Gets or sets the display format.
        /// </summary>
        /// <value>The display format.</value>
        public String DisplayFormat
        {
            get { return this.GetInternalValue<String>((Int32)DateTimeOnlineParameter.PropertyIds.DisplayFormat); }
            set { this.SetValueByConstant((Int32)DateTimeOnlineParameter.PropertyIds.DisplayFormat, value, true); }
        }

        /// <summary>
        /// Gets or sets the format to edit the property value in online dialog.
        /// </summary>
        /// <value>The format to edit.</value>
        /// <remarks>Specifies how the parameter value is to be formatted in edit mode,
        /// for example, in online dialogs. In Helix this is the EditFormat attribute.
        /// </remarks>
        public String EditFormat
        {
            get { return this.GetInternalValue<String>((Int32)DateTimeOnlineParameter.PropertyIds.EditFormat); }
            set { this.SetValueByConstant((Int32)DateTimeOnlineParameter.PropertyIds.EditFormat, value, true); }
        }

        /// <summary>
        /// Returns the value of the parameter.
        /// </summary>
        /// <returns>The value of the parameter.</returns>
        public override Object GetValue()
        {
            return this.Value;
        }

        /// <summary>
        /// Sets the value of the parameter.
        /// </summary>
        /// <param name="value">The the value of the parameter.</param>
        public override void SetValue(Object value)
        {
            // Only a boxed DateTime passes. Strings and null throw, with no conversion tried.
            if (!(value is DateTime))
            {
                throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value");
            }

            this.Value = (DateTime)value;
        }

        /// <summary>
        /// Gets or sets the maximum value of the value.
        /// </summary>
        /// <value>The maximum value.</value>
        public DateTime MaximumValue
        {
            get { return this.GetInternalValue<DateTime>((Int32)DateTimeOnlineParameter.PropertyIds.MaximumValue); }
            set { this.SetInternalValue((Int32)DateTimeOnlineParameter.PropertyIds.MaximumValue, value); }
        }

        /// <summary>
        /// Gets or sets the minimum value of the value.
        /// </summary>
        /// <value>The minimum value.</value>
        public DateTime MinimumValue
        {
            get { return this.GetInternalValue<DateTime>((Int32)DateTimeOnlineParameter.PropertyIds.MinimumValue); }
            set { this.SetInternalValue((Int32)DateTimeOnlineParameter.PropertyIds.MinimumValue, value); }
        }

        /// <summary>
        /// Sets the value range constraint on the parameter type.
        /// </summary>
        /// <param name="minimumValue">The minimum value.</param>
        /// <param name="maximumValue">The maximum value.</param>
        /// <exception cref="ArgumentException"><c>minimumValue</c> has greater value than maximumValue.</exception>
        public void SetValueRange(DateTime minimumValue, DateTime maximumValue)
        {
            // DateTime comparison looks only at ticks and ignores Kind, so a UTC and a local value
            // with the same ticks count as equal here.
            if (Comparer<DateTime>.Default.Compare(minimumValue, maximumValue) > 0)
            {
                throw new ArgumentException("minimumValue can't be greater than maximumValue.");
            }

            // Only this method enforces min not above max; the property setters store any value.
            this.MinimumValue = minimumValue;
            this.MaximumValue = maximumValue;
        }

        /// <summary>
        /// Validates the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        protected override void ValidateInternal(DateTime value)
        {
            Comparer<DateTime> comparer = Comparer<DateTime>.Default;
            // Both bounds are inclusive and compared by ticks alone, ignoring Kind. If min is
            // above max, every value is invalid.
            if (comparer.Compare(value, this.MinimumValue) >= 0 && comparer.Compare(value, this.MaximumValue) <= 0)
            {
                this.SetValid();
            }
            else
            {
                // String.Format without a provider renders both dates in the current culture, so
                // the message text differs between machines.
                this.SetInvalid(String.Format("The value should be within {0} to {1}.", this.MinimumValue, this.MaximumValue));
            }
        }
    }
}
