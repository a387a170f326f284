namespace SydaRio.DtmManager.Parameter.Types.Core
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using SydaRio.DtmManager.Globalization;
	using SydaRio.DtmManager.Parameter.Model.Core.Common;
	using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
	using SydaRio.DtmManager.Parameter.Model.Types.Common;

	/// <summary>
	/// Class to represent a type of enumeration entries.
	/// </summary>
	public class EnumerationEntriesType : TypeInfoBase
	{
		#region Implementation of TypeInfoBase

		/// <summary>
		/// Determines whether the specified parameterValues are equals.
		/// </summary>
		/// <param name="value1">The first parameter value.</param>
		/// <param name="value2">The second parameter value.</param>
		/// <returns>
		/// 	<c>true</c> if the specified parameterValues are equals; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="ArgumentException">Parameters must implement IList&lt;EnumerationEntry&gt;</exception>
		public override bool AreEquals(object value1, object value2)
		{
			if (value1 == null && value2 == null) { return true; }
			if (value1 == null || value2 == null) { return false; }
			var entries1 = value1 as IList<EnumerationEntry>;
			var entries2 = value2 as IList<EnumerationEntry>;
			// Unlike DistinctValuesType, input of the wrong kind throws instead of returning
			// false.
			if (entries1 == null || entries2 == null) { throw new ArgumentException("Parameters must implement IList<EnumerationEntry>"); }
			if (entries1.Count != entries2.Count) { return false; }

			for (var i = 0; i < entries1.Count; i++)
			{
				var e1 = entries1[i];
				var e2 = entries2[i];
				// Captions are compared by value, so equal text held in a different token
				// instance does not count as a difference.
				if (!Equals(e1.Caption, e2.Caption) || (e1.Value != e2.Value)) { return false; }
			}
			return true;
		}

		/// <summary>
		/// Writes the value to stream.
		/// </summary>
		/// <param name="value">The Value.</param>
		/// <param name="outStream">The out stream.</param>
		/// <exception cref="NotImplementedException"></exception>
		public override void WriteValueToStream(object value, Stream outStream)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Reads the value from stream.
		/// </summary>
		/// <param name="inStream">The in stream.</param>
		/// <returns></returns>
		/// <exception cref="NotImplementedException"></exception>
		public override object ReadValueFromStream(Stream inStream)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Gets the default value.
		/// </summary>
		/// <param name="constraints">The constraints.</param>
		/// <returns>
		/// null
		/// </returns>
		public override object GetDefaultValue(object constraints)
		{
			// There is no default entry list; the property starts out as null.
			return null;
		}
		#endregion
	}

	/// <summary>
	/// Class for a single enumeration entry.
	/// </summary>
	public class EnumerationEntry
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EnumerationEntry"/> class.
		/// </summary>
		/// <param name="value">The Value.</param>
		/// <param name="caption">The caption.</param>
		public EnumerationEntry(int value, ResourceToken caption)
		{
			this.Value = value;
			this.Caption = caption;
		}

		#region Implementation of EnumerationEntry

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public int Value { get; private set; }

		/// <summary>
		/// Gets the caption.
		/// </summary>
		/// <value>The caption.</value>
		public ResourceToken Caption { get; private set; }

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		/// <value>
		/// The tag.
		/// </value>
		public object Tag { get; set; }

		#endregion
	}
}
