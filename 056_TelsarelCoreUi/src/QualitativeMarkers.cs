/*
 * Holds an ordered list of markers. Two instances are equal when their lists have the same length
 * and the markers at each position match field by field through ObjectComparer.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Core.Ui
{
    public class QualitativeMarkers
    {
        public List<QualitativeMarker> QualitativeMarkerList = new List<QualitativeMarker>();

        public override bool Equals(object obj)
        {
            var b = obj as QualitativeMarkers;
            if (b?.QualitativeMarkerList.Count != QualitativeMarkerList.Count)
            {
                return false;
            }

            return b != null && QualitativeMarkerList.SequenceEqual(b.QualitativeMarkerList, new ObjectComparer<QualitativeMarker>());
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


    }
}
