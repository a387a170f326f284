using System;
using System.Collections.Generic;
using System.Reflection;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// This class estimates differences between the fields of two objects of the same type.
    /// <see href="http://stackoverflow.com/a/4614400"/>
    /// </summary>
    /// <typeparam name="T">Type of the two objects</typeparam>
    public class ObjectComparer<T> : IEqualityComparer<T>
    {
        /// <summary>
        /// Equal when every instance field of A's runtime type holds equal values by object.Equals.
        /// Private fields declared on base classes are not returned by GetFields, so they are not
        /// compared. A null A throws.
        /// </summary>
        public bool Equals(T A, T B)
        {
            var fields = A.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (var field in fields) {
                var result = new Variance();
                result.Prop = field.Name;
                result.ValA = field.GetValue(A);
                result.ValB = field.GetValue(B);

                if (!object.Equals(result.ValA, result.ValB))
                    return false;
            }
            return true;
        }

        public int GetHashCode(T obj)
        {
            // Always throws, so this comparer cannot back hashing collections or Distinct.
            throw new NotSupportedException();
        }
    }
}
