// Stand-in for DevExpress.Xpf.Gauges.CustomLinearScaleMarkerPresentation (WPF gauges, compile only): a marker drawn by a template.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Gauges
{
    public class CustomLinearScaleMarkerPresentation : DependencyObject
    {
        public ControlTemplate MarkerTemplate { get; set; }
    }
}
