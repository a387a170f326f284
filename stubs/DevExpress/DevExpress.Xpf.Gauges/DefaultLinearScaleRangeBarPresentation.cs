// Stand-in for DevExpress.Xpf.Gauges.DefaultLinearScaleRangeBarPresentation (WPF gauges, compile only): a range bar filled with one brush.
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Gauges
{
    public class DefaultLinearScaleRangeBarPresentation : DependencyObject
    {
        public Brush Fill { get; set; }
    }
}
