// Stand-in for DevExpress.Xpf.Gauges.ScaleCustomLabel (WPF gauges, compile only): content placed at a value of a scale.
using System.Windows.Controls;

namespace DevExpress.Xpf.Gauges
{
    public class ScaleCustomLabel : ContentControl
    {
        public double Value { get; set; }

        public double Offset { get; set; }
    }
}
