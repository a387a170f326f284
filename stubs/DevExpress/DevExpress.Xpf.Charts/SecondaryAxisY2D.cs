// Stand-in for DevExpress.Xpf.Charts.SecondaryAxisY2D (WPF charts, compile only): an extra y axis of a 2D
// diagram, found again by its name.
using System.Windows.Markup;

namespace DevExpress.Xpf.Charts
{
    [RuntimeNameProperty(nameof(Name))]
    public class SecondaryAxisY2D : AxisY2D
    {
        public string Name { get; set; }
    }
}
