/*
 * Compares two lists of enumeration entries in order, treating entries as equal when both the
 * integer value and the caption match, with Tag ignored. Two nulls are equal and one null is not.
 * A non-null argument that is not an IList<EnumerationEntry> raises ArgumentException instead of
 * returning false, and the default value is null.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Types.Common;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    public class EnumerationEntriesType : TypeInfoBase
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

            var tvalue1 = value1 as IList<EnumerationEntry>;
            var tvalue2 = value2 as IList<EnumerationEntry>;

            if (tvalue1 == null || tvalue2 == null)
            {
                throw new ArgumentException("Parameters must implement IList<EnumerationEntry>");
            }

            if (tvalue1.Count != tvalue2.Count)
            {
                return false;
            }

            for (var i = 0; i < tvalue1.Count; i++)
            {
                var ent1 = tvalue1[i];
                var ent2 = tvalue2[i];

                // For example, value 1 with caption A against value 1 with caption B fails here,
                // even though the values agree.
                if (!Equals(ent1.Caption, ent2.Caption) || ent1.Value != ent2.Value)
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
