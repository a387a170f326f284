// Stand-in for DevExpress.Xpf.Charts.AxisY2D (WPF charts, compile only): the y axis of a 2D diagram (whole range and custom labels from Axis2D).
namespace DevExpress.Xpf.Charts
{
    public class AxisY2D : Axis2D
    {
    }
}
