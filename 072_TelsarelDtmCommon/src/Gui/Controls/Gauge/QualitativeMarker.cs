using System.Windows.Media;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// A class representing a qualitative marker object.
    /// </summary>
    public class QualitativeMarker
    {
        /// <summary>
        /// Gets/sets the position where this qualitative marker object is shown on the gauge.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets/sets the name of this qualitative marker object.
        /// </summary>
        public string MarkerName { get; set; }

        /// <summary>
        /// Gets/sets a flag indicating whether this qualitative marker object visible or hidden on the gauge control.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets/sets a flag indicating whether this qualitative marker object is active or not.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets/sets the color of this qualitative marker.
        /// </summary>
        public Color Color { get; set; }
    }
}
