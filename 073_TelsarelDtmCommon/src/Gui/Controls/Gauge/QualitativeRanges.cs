namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FDT.Datatypes.Modbus;

    /// <summary>
    /// The qualitative ranges.
    /// </summary>
    public class QualitativeRanges
    {
        /// <summary>
        /// The qualitative ranges list.
        /// </summary>
        public List<QualitativeRange> QualitativeRangesList = new List<QualitativeRange>();

        /// <summary>
        /// The equals.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The equals.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null, or an object of another type, compares unequal. A count mismatch returns
            // early.
            var measuredValue = obj as QualitativeRanges;
            if (measuredValue != null && this.QualitativeRangesList.Count != measuredValue.QualitativeRangesList.Count)
            {
                return false;
            }

            // Otherwise the lists must match pairwise, in order, under ObjectComparer.
            return measuredValue != null
                   && this.QualitativeRangesList.SequenceEqual(measuredValue.QualitativeRangesList, new ObjectComparer<QualitativeRange>());
        }
    }
}
