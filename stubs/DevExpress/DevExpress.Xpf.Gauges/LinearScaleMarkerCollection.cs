// Stand-in for DevExpress.Xpf.Gauges.LinearScaleMarkerCollection (WPF gauges, compile only): the markers of a linear scale.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Gauges
{
    public class LinearScaleMarkerCollection : ObservableCollection<LinearScaleMarker>
    {
    }
}
