// Stand-in for DevExpress.Xpf.Charts.Series (WPF charts, compile only): base of the series of a diagram.
using System.Windows;

namespace DevExpress.Xpf.Charts
{
    public abstract class Series : FrameworkElement
    {
    }
}
