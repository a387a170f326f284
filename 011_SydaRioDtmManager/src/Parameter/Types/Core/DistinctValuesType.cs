/*
 * Compares two lists of distinct values position by position, so the same entries in another order
 * count as different. Two nulls are equal, while a lone null, a value that is not an IList, or an
 * element that is not a DistinctValue makes the lists unequal. Each element pair is judged by
 * DistinctValue.CompareTo, and the default value is null.
 */
using System.Collections;
using SydaRio.DtmManager.Parameter.Model.Types.Common;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    public class DistinctValuesType : TypeInfoBase
    {
        public override bool AreEquals(object value1, object value2)
        {
            if (value1 == null && value2 == null)
            {
                return true;
            }

            if (value1 == null || value2 == null)
            {
                return false;
            }

            var list1 = value1 as IList;
            var list2 = value2 as IList;

            if (list1 == null || list2 == null)
            {
                return false;
            }

            if (list1.Count != list2.Count)
            {
                return false;
            }

            for (var i = 0; i < list1.Count; i++)
            {
                var val1 = list1[i] as DistinctValue;
                var val2 = list2[i] as DistinctValue;

                if (val1 == null || val2 == null)
                {
                    return false;
                }

                if (!val1.CompareTo(val2))
                {
                    return false;
                }
            }

            return true;
        }

        public override object GetDefaultValue(object constraints)
        {
            return null;
        }
    }
}
