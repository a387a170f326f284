// Stand-in for DevExpress.Xpf.Charts.Axis (WPF charts, compile only): base of the axes: the whole range of values it shows.
namespace DevExpress.Xpf.Charts
{
    public abstract class Axis : System.Windows.DependencyObject
    {
        public Range WholeRange { get; set; } = new Range();
    }
}
