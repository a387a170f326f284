// Stand-in for DevExpress.Xpf.Gauges.LinearGaugeControl (WPF gauges, compile only): a linear gauge holding its scales.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Gauges
{
    [ContentProperty(nameof(Scales))]
    public class LinearGaugeControl : Control
    {
        public ObservableCollection<LinearScale> Scales { get; } = new ObservableCollection<LinearScale>();
    }
}
