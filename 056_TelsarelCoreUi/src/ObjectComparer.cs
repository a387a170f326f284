/*
 * Equality comparer that calls two objects equal when every public and non-public instance field
 * that reflection finds on the first object's runtime type holds equal values; auto-properties are
 * compared through their backing fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using static Telsarel.Core.Shared.Extensions;

namespace Telsarel.Core.Ui
{
    public class ObjectComparer<T> : IEqualityComparer<T>
    {
        public bool Equals(T A, T B)
        {
            if (B == null)
            {
                return false;
            }

            var props = A.GetType().GetFields(System.Reflection.BindingFlags.Instance
                        | System.Reflection.BindingFlags.Public
                        | System.Reflection.BindingFlags.NonPublic);

            foreach (var prop in props)
            {
                var variance = new Variance
                {
                    Prop = prop.Name,
                    valA = prop.GetValue(A),
                    valB = prop.GetValue(B)
                };
                // Returns false at the first field that differs; value-type fields are boxed, so
                // object.Equals compares their values.
                if (!object.Equals(variance.valA, variance.valB))
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(T obj)
        {
            // Every object hashes to 0, so hash-based collections fall back to Equals for every
            // item.
            return 0;
        }

    }
}
