/*
 * Settable data for one named marker at a numeric value, with a colour and visible and active
 * flags, compared field by field in QualitativeMarkers.
 */
using System.Windows.Media;

namespace Telsarel.Core.Ui
{
    public class QualitativeMarker
    {
        public double Value { get; set; }
        public string MarkerName { get; set; }
        public bool IsVisible { get; set; }
        public bool IsActive { get; set; }
        public Color Color { get; set; }
    }
}
