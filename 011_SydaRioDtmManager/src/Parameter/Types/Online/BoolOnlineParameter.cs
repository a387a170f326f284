using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Types.Online
{
	/// <summary>
	/// This type is used to hold an online parameter representing a Boolean value.
	/// </summary>
	public class BoolOnlineParameter : OnlineValueParameter<Boolean>
	{
		/// <summary>
		/// The identifier of the parameter type.
		/// </summary>
		public static readonly String ParameterTypeId = "BoolOnlineType";

		/// <summary>
		/// Gets or sets the distinct values.
		/// </summary>
		/// <value>The distinct values.</value>
		public IEnumerable<DistinctValue<Boolean>> DistinctValues
		{
			get { return this.GetInternalValue<ReadOnlyCollection<DistinctValue<Boolean>>>((Int32)BoolOnlineParameter.PropertyIds.DistinctValues); }
			set
			{
				// ToList copies the caller's sequence; a null value throws ArgumentNullException.
				ReadOnlyCollection<DistinctValue<Boolean>> localValue = new ReadOnlyCollection<DistinctValue<Boolean>>(value.ToList());
				this.SetInternalValue((Int32)BoolOnlineParameter.PropertyIds.DistinctValues, localValue);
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
			// Only a boxed Boolean passes. Strings such as "true", numbers and null throw, unlike
			// the converting setter on ByteOnlineParameter.
			if (!(value is Boolean))
			{
				throw new ArgumentException(ExceptionTexts.SetValue_Value_InvalidType, "value");
			}

			this.Value = (Boolean)value;
		}
	}
}
