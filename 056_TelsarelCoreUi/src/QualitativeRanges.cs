/*
 * Holds an ordered list of ranges; equality needs the same count and field-by-field equal ranges
 * at each position, compared with ObjectComparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Core.Ui
{
    public class QualitativeRanges
    {
        public List<QualitativeRange> QualitativeRangesList = new List<QualitativeRange>();

        public override bool Equals(object obj)
        {
            var b = obj as QualitativeRanges;
            // A null or differently typed argument gives a null count, which differs from any real
            // count, so the result is false.
            if (b?.QualitativeRangesList.Count != QualitativeRangesList.Count)
            {
                return false;
            }
            return b != null && QualitativeRangesList.SequenceEqual(b.QualitativeRangesList, new ObjectComparer<QualitativeRange>());
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
