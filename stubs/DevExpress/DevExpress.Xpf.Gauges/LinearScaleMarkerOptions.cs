// Stand-in for DevExpress.Xpf.Gauges.LinearScaleMarkerOptions (WPF gauges, compile only): where a marker sits beside its scale.
using System.Windows;

namespace DevExpress.Xpf.Gauges
{
    public class LinearScaleMarkerOptions : DependencyObject
    {
        public double Offset { get; set; }
    }
}
