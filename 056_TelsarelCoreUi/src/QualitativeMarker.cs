/*
 * Plain settable data for one named marker at a value, with its color and its visible and active
 * flags.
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
