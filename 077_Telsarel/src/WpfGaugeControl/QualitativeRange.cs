/*
 * Plain settable description of one coloured band of a gauge: its value bounds, name, visibility,
 * active flag and colour.
 */
using System.Windows.Media;

namespace WpfGaugeControl
{
    /// <summary>
    /// The Ranges list of LinearGraphGaugeViewModel reads Maximum, Minimum and Color from each
    /// entry.
    /// </summary>
    public class QualitativeRange
    {
        private double maximum;

        private string regionName;

        private double minimum;

        private bool isVisible;

        private bool isActive;

        private Color color;

        /// <summary>
        /// Sets where the band ends. The gauge view model sizes each segment up to this value.
        /// </summary>
        public double Maximum
        {
            get
            {
                return this.maximum;
            }

            set
            {
                this.maximum = value;
            }
        }

        public string RegionName
        {
            get
            {
                return this.regionName;
            }

            set
            {
                this.regionName = value;
            }
        }

        /// <summary>
        /// Copied into RangeItem for labels only. Segment widths do not use it.
        /// </summary>
        public double Minimum
        {
            get
            {
                return this.minimum;
            }

            set
            {
                this.minimum = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                this.isVisible = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return this.isActive;
            }

            set
            {
                this.isActive = value;
            }
        }

        /// <summary>
        /// Copied into RangeItem for drawing.
        /// </summary>
        public Color Color
        {
            get
            {
                return this.color;
            }

            set
            {
                this.color = value;
            }
        }
    }
}
