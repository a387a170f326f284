// Stand-in for DevExpress.Xpf.Charts.AxisX2D (WPF charts, compile only): the x axis of a 2D diagram
// and its visible range.
namespace DevExpress.Xpf.Charts
{
    public class AxisX2D : Axis2D
    {
        /// <summary>The range the user set; null: automatic.</summary>
        public Range VisualRange { get; set; }
    }
}
