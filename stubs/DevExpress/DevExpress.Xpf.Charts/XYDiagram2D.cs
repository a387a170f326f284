// Stand-in for DevExpress.Xpf.Charts.XYDiagram2D (WPF charts, compile only): a 2D diagram with its
// x axis.
namespace DevExpress.Xpf.Charts
{
    public class XYDiagram2D : System.Windows.FrameworkElement
    {
        public AxisX2D AxisX { get; set; } = new AxisX2D();
    }
}
