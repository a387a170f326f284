// Stand-in for DevExpress.Xpf.Charts.Axis2D (WPF charts, compile only): base of the 2D axes: custom labels and the visible range in use.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Charts
{
    public abstract class Axis2D : Axis
    {
        public ObservableCollection<CustomAxisLabel> CustomLabels { get; } = new ObservableCollection<CustomAxisLabel>();

        public Range ActualVisualRange { get; } = new Range();
    }
}
