// Stand-in for DevExpress.Xpf.Gauges.LinearScaleRangeBarOptions (WPF gauges, compile only): where a range bar sits beside its scale.
using System.Windows;

namespace DevExpress.Xpf.Gauges
{
    public class LinearScaleRangeBarOptions : DependencyObject
    {
        public double Offset { get; set; }
    }
}
