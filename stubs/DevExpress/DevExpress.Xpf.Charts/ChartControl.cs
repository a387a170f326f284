// Stand-in for DevExpress.Xpf.Charts.ChartControl (WPF charts, compile only): the chart element holding one diagram.
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Charts
{
    [ContentProperty(nameof(Diagram))]
    public class ChartControl : Control
    {
        public Diagram Diagram { get; set; }
    }
}
