/*
 * Settable data for one named region between Minimum and Maximum, with a colour and visible and
 * active flags, compared field by field in QualitativeRanges.
 */
using System.Windows.Media;

namespace Telsarel.Core.Ui
{
    public class QualitativeRange
    {
        public double Maximum { get; set; }
        public string RegionName { get; set; }
        public double Minimum { get; set; }
        public bool IsVisible { get; set; }
        public bool IsActive { get; set; }
        public Color Color { get; set; }
    }
}
