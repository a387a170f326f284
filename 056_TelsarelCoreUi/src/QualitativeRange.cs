/*
 * Plain settable data for one named region from Minimum to Maximum, with its color and its visible
 * and active flags.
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
