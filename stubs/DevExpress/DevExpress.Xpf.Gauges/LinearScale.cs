// Stand-in for DevExpress.Xpf.Gauges.LinearScale (WPF gauges, compile only): a scale with its labels, markers, range bars and custom elements.
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.Gauges
{
    public class LinearScale : FrameworkElement
    {
        public ObservableCollection<ScaleCustomLabel> CustomLabels { get; } = new ObservableCollection<ScaleCustomLabel>();

        public LinearScaleMarkerCollection Markers { get; } = new LinearScaleMarkerCollection();

        public ObservableCollection<LinearScaleRangeBar> RangeBars { get; } = new ObservableCollection<LinearScaleRangeBar>();

        public ObservableCollection<object> CustomElements { get; } = new ObservableCollection<object>();
    }
}
