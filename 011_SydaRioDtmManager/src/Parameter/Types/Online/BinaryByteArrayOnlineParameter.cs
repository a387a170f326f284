using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
    /// <summary>
    /// Class represents an online parameter holding a byte array.
    /// </summary>
    public class BinaryByteArrayOnlineParameter : OnlineValueParameter<Byte[]>
    {
        /// <summary>
        /// The identifier of the parameter type.
        /// </summary>
        public static readonly String ParameterTypeId = "BinaryByteArrayOnlineType";

        /// <summary>
        /// Gets or sets the distinct values.
        /// </summary>
        /// <value>The distinct values.</value>
        public IEnumerable<DistinctValue<Byte[]>> DistinctValues
        {
            get { return this.GetInternalValue<ReadOnlyCollection<DistinctValue<Byte[]>>>((Int32)BinaryByteArrayOnlineParameter.PropertyIds.DistinctValues); }
            set
            {
                // ToList copies the sequence, so later changes by the caller are not seen. A null
                // value throws ArgumentNullException.
                ReadOnlyCollection<DistinctValue<Byte[]>> localValue = new ReadOnlyCollection<DistinctValue<Byte[]>>(value.ToList());
                this.SetInternalValue((Int32)BinaryByteArrayOnlineParameter.PropertyIds.DistinctValues, localValue);
            }
        }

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
            // Only a Byte[] is accepted; null and any other type throw the same ArgumentException.
            if (!(value is Byte[]))
            {
                throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value");
            }

            this.Value = (Byte[])value;
        }
    }
}
