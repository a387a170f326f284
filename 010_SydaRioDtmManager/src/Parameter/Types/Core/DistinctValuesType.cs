namespace SydaRio.DtmManager.Parameter.Types.Core
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Linq;
	using SydaRio.DtmManager.Parameter.Model.Types.Common;

	/// <summary>
	/// Class to represent a type of distinct values.
	/// </summary>
	public class DistinctValuesType : TypeInfoBase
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
		public override bool AreEquals(object value1, object value2)
		{
			// Two nulls are equal; one null on its own makes the values unequal, as the next line
			// shows.
			if (value1 == null && value2 == null) {return true;}
			if (value1 == null || value2 == null) { return false; }

			var values1 = value1 as IList;
			var values2 = value2 as IList;
			// Values that are not IList are treated as unequal and do not throw.
			if (values1 == null || values2 == null) { return false; }
			if (values1.Count != values2.Count) { return false; }
			// Order matters: the same items in a different order are unequal.
			for (var i = 0; i < values1.Count; i++)
			{
				var dist1 = values1[i] as DistinctValue;
				var dist2 = values2[i] as DistinctValue;
				// Any item that is not a DistinctValue makes the lists unequal.
				if (dist1 == null || dist2 == null) { return false; }
				if (!dist1.CompareTo(dist2)) { return false; }
			}
			return true;
		}

		/// <summary>
		/// Writes the value to stream.
		/// </summary>
		/// <param name="value">The value.</param>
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
			// There is no default list; the property starts out as null.
			return null;
		}

		#endregion
	}
}
