// Stand-in for DevExpress.Xpf.Charts.Diagram (WPF charts, compile only): base of the diagrams of a chart.
using System.Windows;

namespace DevExpress.Xpf.Charts
{
    public abstract class Diagram : FrameworkElement
    {
    }
}
