using System.Collections.Generic;
using System.Reflection;
using static Telsarel.Core.Shared.Extensions;

namespace Telsarel.Core.Ui
{
	/// <summary>
	/// Equality by the values of every instance field, public and non-public, found through
	/// reflection.
	/// </summary>
	public class ObjectComparer<T> : IEqualityComparer<T>
	{
		/// <summary>
		/// Compares two instances
		/// </summary>
		/// <param name="A">first instance</param>
		/// <param name="B">second instance</param>
		/// <returns>True if all fields are the same</returns>
		public bool Equals(T A, T B)
		{
			if (B == null)
			{
				return false;
			}

			// The fields come from A's runtime type, and the same FieldInfo is read on B.
			var fields = A.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (var fieldInfo in fields)
			{
				var variance = new Variance();
				variance.Prop = fieldInfo.Name;
				variance.valA = fieldInfo.GetValue(A);
				variance.valB = fieldInfo.GetValue(B);
				// Boxed values are compared with object.Equals, so field types need a value-based
				// Equals.
				if (!object.Equals(variance.valA, variance.valB))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// This hash is derived from the values of the compared fields.
		/// </summary>
		public int GetHashCode(T obj)
		{
			int hash = 17;
			var fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (var fieldInfo in fields)
			{
				var value = fieldInfo.GetValue(obj);
				hash = unchecked(hash * 31 + (value == null ? 0 : value.GetHashCode()));
			}
			return hash;
		}
	}
}
