// Stand-in for DevExpress.Xpf.Gauges.LinearScaleRangeBar (WPF gauges, compile only): a bar from AnchorValue to Value along a linear scale.
using System.Windows;

namespace DevExpress.Xpf.Gauges
{
    public class LinearScaleRangeBar : FrameworkElement
    {
        public double AnchorValue { get; set; }

        public double Value { get; set; }

        public LinearScaleRangeBarOptions Options { get; set; }

        public DefaultLinearScaleRangeBarPresentation Presentation { get; set; }
    }
}
