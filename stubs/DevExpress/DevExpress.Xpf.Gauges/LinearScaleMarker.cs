// Stand-in for DevExpress.Xpf.Gauges.LinearScaleMarker (WPF gauges, compile only): a marker at a value of a linear scale.
using System.Windows;

namespace DevExpress.Xpf.Gauges
{
    public class LinearScaleMarker : FrameworkElement
    {
        public double Value { get; set; }

        public LinearScaleMarkerOptions Options { get; set; }

        public CustomLinearScaleMarkerPresentation Presentation { get; set; }
    }
}
