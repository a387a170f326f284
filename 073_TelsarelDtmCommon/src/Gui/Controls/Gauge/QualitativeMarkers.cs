namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FDT.Datatypes.Modbus;

    /// <summary>
    /// The qualitative markers.
    /// </summary>
    public class QualitativeMarkers
    {
        /// <summary>
        /// The qualitative marker list.
        /// </summary>
        public List<QualitativeMarker> QualitativeMarkerList = new List<QualitativeMarker>();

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
            var measuredValue = obj as QualitativeMarkers;
            if (measuredValue != null && this.QualitativeMarkerList.Count != measuredValue.QualitativeMarkerList.Count)
            {
                return false;
            }

            // Otherwise the lists must match pairwise, in order, under ObjectComparer.
            return measuredValue != null
                   && this.QualitativeMarkerList.SequenceEqual(measuredValue.QualitativeMarkerList, new ObjectComparer<QualitativeMarker>());
        }
    }
}
