// Stand-in for DevExpress.Xpf.Charts.Pane (WPF charts, compile only): one plotting area of a 2D diagram.
using System.Windows;

namespace DevExpress.Xpf.Charts
{
    public class Pane : FrameworkElement
    {
    }
}
