// Stand-in for LiveCharts.ChartValues<T> (WPF charts, compile only): the observable list of points a
// series draws.
namespace LiveCharts
{
    public class ChartValues<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
    }
}
