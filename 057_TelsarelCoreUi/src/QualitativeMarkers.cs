/*
 * Wraps a list of QualitativeMarker and gives it value equality: two instances are equal when
 * their lists have the same length and each pair of markers, taken in order, matches on every
 * instance field through ObjectComparer.
 */
using System.Collections.Generic;
using System.Linq;
using Telsarel.Core.Ui;

namespace Telsarel.Core.Ui
{
	public class QualitativeMarkers
	{
		public List<QualitativeMarker> QualitativeMarkerList = new List<QualitativeMarker>();

		public override bool Equals(object obj)
		{
			var q = obj as QualitativeMarkers;
			if (q != null && QualitativeMarkerList.Count != q.QualitativeMarkerList.Count)
			{
				return false;
			}

			return q != null &&
				   Enumerable.SequenceEqual(QualitativeMarkerList,
					   q.QualitativeMarkerList, new ObjectComparer<QualitativeMarker>());
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
