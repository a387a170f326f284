// Stand-in for DevExpress.Xpf.Charts.LineStepSeries2D (WPF charts, compile only): a series drawn as steps.
namespace DevExpress.Xpf.Charts
{
    public class LineStepSeries2D : Series
    {
    }
}
