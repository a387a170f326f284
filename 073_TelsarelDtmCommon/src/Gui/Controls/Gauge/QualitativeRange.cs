namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    using System.Windows.Media;

    /// <summary>
    /// The qualitative range.
    /// </summary>
    public class QualitativeRange
    {
        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        public double Maximum { get; set; }

        /// <summary>
        /// Gets or sets the region name.
        /// </summary>
        public string RegionName { get; set; }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        public double Minimum { get; set; }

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
