// Stand-in for DevExpress.Xpf.Charts.AxisX2D (WPF charts, compile only): the x axis of a 2D diagram
// and its visible range.
namespace DevExpress.Xpf.Charts
{
    public class AxisX2D : System.Windows.DependencyObject
    {
        /// <summary>The range the user set; null: automatic.</summary>
        public Range VisualRange { get; set; }

        public Range ActualVisualRange { get; } = new Range();
    }
}
