// Stand-in for DevExpress.Xpf.Charts.AxisY2D (WPF charts, compile only): the y axis of a 2D diagram: its whole range and custom labels.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Charts
{
    public class AxisY2D : System.Windows.DependencyObject
    {
        public Range WholeRange { get; set; } = new Range();

        public ObservableCollection<CustomAxisLabel> CustomLabels { get; } = new ObservableCollection<CustomAxisLabel>();
    }
}
