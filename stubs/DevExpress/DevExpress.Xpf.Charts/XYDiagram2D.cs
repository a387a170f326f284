// Stand-in for DevExpress.Xpf.Charts.XYDiagram2D (WPF charts, compile only): a 2D diagram with x and y axes, panes, secondary y axes and its series.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace DevExpress.Xpf.Charts
{
    [ContentProperty(nameof(Series))]
    public class XYDiagram2D : Diagram
    {
        public AxisX2D AxisX { get; set; } = new AxisX2D();

        public AxisY2D AxisY { get; set; } = new AxisY2D();

        public Pane DefaultPane { get; set; } = new Pane();

        public ObservableCollection<Pane> Panes { get; } = new ObservableCollection<Pane>();

        public List<SecondaryAxisY2D> SecondaryAxesY { get; } = new List<SecondaryAxisY2D>();

        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();
    }
}
