using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Class represents an online parameter holding a bit array.
    /// </summary>
    public class BinaryBitArrayOnlineParameter : OnlineValueParameter<BitArray>
    {
        /// <summary>
        /// The identifier of the parameter type.
        /// </summary>
        public static readonly String ParameterTypeId = "BinaryBitArrayOnlineType";

        /// <summary>
        /// Returns the value of the parameter.
        /// </summary>
        /// <returns>Value of the parameter.</returns>
        public override Object GetValue()
        {
            return this.Value;
        }

        /// <summary>
        /// Sets the value of the parameter.
        /// </summary>
        /// <param name="value"></param>
        public override void SetValue(Object value)
        {
            // The is-check fails for null as well as for any other type, so a null value is
            // rejected with the same ArgumentException.
            if (!(value is BitArray))
            {
                throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value");
            }

            this.Value = (BitArray)value;
        }

        /// <summary>
        /// Gets or sets the distinct values.
        /// </summary>
        /// <value>The distinct values.</value>
        public IEnumerable<DistinctValue<BitArray>> DistinctValues
        {
            get { return this.GetInternalValue<ReadOnlyCollection<DistinctValue<BitArray>>>((Int32)BinaryBitArrayOnlineParameter.PropertyIds.DistinctValues); }
            set
            {
                // ToList copies the sequence, so later changes to the caller's collection do not
                // reach the stored list. A null value throws ArgumentNullException here.
                ReadOnlyCollection<DistinctValue<BitArray>> localValue = new ReadOnlyCollection<DistinctValue<BitArray>>(value.ToList());
                this.SetInternalValue((Int32)BinaryBitArrayOnlineParameter.PropertyIds.DistinctValues, localValue);
            }
        }
    }
}
