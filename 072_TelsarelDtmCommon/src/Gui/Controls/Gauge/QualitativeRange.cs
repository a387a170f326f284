using System.Windows.Media;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// A class representing a qualitative range object.
    /// </summary>
    public class QualitativeRange
    {
        /// <summary>
        /// Gets/sets the maximum value represented by this qualitative range object.
        /// </summary>
        public double Maximum { get; set; }

        /// <summary>
        /// Gets/sets the name of this qualitative range object.
        /// </summary>
        public string RegionName { get; set; }

        /// <summary>
        /// Gets/sets the minimum value represented by this qualitative range object.
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// Gets/sets a flag indicating whether this qualitative range is visible or hidden on the gauge control.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets/sets a flag indicating whether this qualitative range is active or not.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets/sets the color of this qualitative range.
        /// </summary>
        public Color Color { get; set; }
    }
}
