namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    using System.Windows.Media;

    /// <summary>
    /// The qualitative marker.
    /// </summary>
    public class QualitativeMarker
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets the marker name.
        /// </summary>
        public string MarkerName { get; set; }

        /// <summary>
        /// Gets or sets the is visible.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the is active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public Color Color { get; set; }
    }
}
