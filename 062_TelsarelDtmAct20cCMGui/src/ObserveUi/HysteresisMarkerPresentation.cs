/*
 * Presents a marker on a linear gauge scale with a fill brush that is given at construction and
 * cannot be changed afterwards.
 */
using System.Windows.Media;
using DevExpress.Xpf.Gauges;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
    /// <summary> Hysteresis Marker </summary>
    public class HysteresisMarkerPresentation : CustomLinearScaleMarkerPresentation
    {
        public HysteresisMarkerPresentation(Brush fill)
        {
            Fill = fill;
        }

        public Brush Fill { get; }
    }
}
