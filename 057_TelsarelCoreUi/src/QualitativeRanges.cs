/*
 * Holds a list of QualitativeRange with value equality: another QualitativeRanges is equal when
 * its list has the same count and matches element by element, in order, on every instance field.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Core.Ui
{
	public class QualitativeRanges
	{
		public List<QualitativeRange> QualitativeRangesList = new List<QualitativeRange>();

		public override bool Equals(object obj)
		{
			var r = obj as QualitativeRanges;
			// A count mismatch returns early, before any per-field reflection runs.
			if (r != null && QualitativeRangesList.Count != r.QualitativeRangesList.Count)
			{
				return false;
			}

			return r != null &&
				   Enumerable.SequenceEqual(QualitativeRangesList,
					   r.QualitativeRangesList, new ObjectComparer<QualitativeRange>());
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
