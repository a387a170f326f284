/*
 * One laid-out gauge segment built by LinearGraphGaugeViewModel.Ranges.
 */
using System.Windows;
using System.Windows.Media;

namespace WpfGaugeControl
{
    public class RangeItem
    {
        public Color Color
        {
            get; set;
        }
        /// <summary>
        /// Its left value is the segment width, which places the max label at the segment's end.
        /// </summary>
        public Thickness MaxLabelMargin
        {
            get; set;
        }

        public double Maximum
        {
            get; set;
        }

        public Thickness MinLabelMargin
        {
            get; set;
        }

        public double Minimum
        {
            get; set;
        }

        /// <summary>
        /// Width in pixels, scaled to the element width.
        /// </summary>
        public double Width
        {
            get; set;
        }
    }
}
