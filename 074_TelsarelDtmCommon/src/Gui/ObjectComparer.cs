/*
 * Treats two objects as equal when every public and non-public instance field of A's runtime type
 * holds values that object.Equals finds equal.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.Gui
{
    public class ObjectComparer<T> : IEqualityComparer<T>
    {
        public bool Equals(T A, T B)
        {
            // A must not be null, and B must carry the same fields, because both are read through
            // A's field list.
            FieldInfo[] aProperties = A.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                            BindingFlags.NonPublic);

            foreach (FieldInfo fieldInfo in aProperties)
            {
                var varianceInfo = new Variance();
                varianceInfo.Prop = fieldInfo.Name;
                varianceInfo.ValA = fieldInfo.GetValue(A);
                varianceInfo.ValB = fieldInfo.GetValue(B);

                if (!object.Equals(varianceInfo.ValA, varianceInfo.ValB)) return false;
            }
            return true;
        }

        public int GetHashCode(T obj)
        {
            // Every object hashes to 0, so hashed collections decide all matches through Equals.
            return 0;
        }
    }
}
