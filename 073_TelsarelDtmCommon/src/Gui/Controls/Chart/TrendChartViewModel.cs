/*
 * Holds the rolling series of timestamped readings behind a trend chart, the X range that spans
 * them, and the Y-axis settings taken from the latest TrendDataVm. Update is the only method that
 * changes the series. It can clear the series and return the axis to automatic ranging, then trims
 * the oldest sample, appends the new one and recomputes the X bounds. The chart diagram reaches
 * this view model only through ScrollZoomCommand. Once the diagram is known, Update keeps the view
 * scrolled to the newest sample while the visible right edge is already near the end.
 */
namespace Telsarel.Dtm.Common.Gui.Controls.Chart
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Telsarel.Dtm.Common.Contract;

    public class TrendChartViewModel : CoreNotifyPropertyChanged
    {
        /// <summary>
        /// Evaluates to 86400 and caps the series. Update removes one sample only when the count is
        /// above this, before adding, so the series stays at 86401 items at most.
        /// </summary>
        public const long NumberOfTrendDataSamplesPer24Hours = 24 * 3600;
        private RangeSettings _chartYAxisSettings;
        private DateTime _xmaxRangeValue;
        private DateTime _xminRangeValue;

        public TrendChartViewModel()
        {
            // The command parameter is taken to be the chart diagram. Until this command runs,
            // Chart stays null and Update does no scrolling.
            ScrollZoomCommand = new MyCommand(o => this.ScrollZoomAction(o), () => true);
        }

        public ObservableCollection<ProcessDataValueWithTimeStamp> ProcessDataCollection { get; set; } = new ObservableCollection<ProcessDataValueWithTimeStamp>();

        public System.Windows.Input.ICommand ScrollZoomCommand { get; set; }

        public DevExpress.Xpf.Charts.XYDiagram2D Chart { get; set; }

        public RangeSettings ChartYAxisSettings
        {
            get
            {
                return _chartYAxisSettings;
            }

            set
            {
                OnPropertyChanged(ref _chartYAxisSettings, value, "ChartYAxisSettings");
            }
        }

        public DateTime XMinRange
        {
            get
            {
                return _xminRangeValue;
            }

            set
            {
                OnPropertyChanged(ref _xminRangeValue, value, "XMinRange");
            }
        }

        public DateTime XMaxRange
        {
            get
            {
                return _xmaxRangeValue;
            }

            set
            {
                OnPropertyChanged(ref _xmaxRangeValue, value, "XMaxRange");
            }
        }

        private void ScrollZoomAction(object target)
        {
            // The cast throws if the parameter is not an XYDiagram2D.
            this.Chart = (DevExpress.Xpf.Charts.XYDiagram2D)target;
        }

        /// <summary>
        /// A reset first clears the series and hands the X axis back to automatic range. It then
        /// sets Chart to null, so auto-scroll stays off until ScrollZoomCommand supplies the
        /// diagram again.
        /// </summary>
        public void Update(bool resetTrend, bool errorCondition, TrendDataVm trendDataVm, DateTime dateTime)
        {
            if (resetTrend)
            {
                if (Chart != null)
                {
                    // A VisualRange is created from the actual range when none exists, so that
                    // SetAuto has an object to call on.
                    if (Chart.AxisX.VisualRange == null)
                    {
                        Chart.AxisX.VisualRange = Chart.AxisX.ActualVisualRange;
                    }

                    Chart.AxisX.VisualRange.SetAuto();
                    Chart = null;
                }

                ProcessDataCollection.Clear();
            }

            // One sample is removed per call, so the series goes back down to the cap only because
            // each call adds exactly one sample.
            if (ProcessDataCollection.Count > NumberOfTrendDataSamplesPer24Hours)
            {
                ProcessDataCollection.RemoveAt(0);
            }

            ChartYAxisSettings = trendDataVm.ChartYAxisSettings;
            if (errorCondition)
            {
                // Under an error the timestamp is kept but the value and unit are null, which
                // leaves a gap in the series instead of a stale reading.
                ProcessDataCollection.Add(new ProcessDataValueWithTimeStamp { DateTime = dateTime, Value = null, Unit = null });
            }
            else
            {
                ProcessDataCollection.Add(new ProcessDataValueWithTimeStamp { DateTime = dateTime, Value = trendDataVm.Value, Unit = trendDataVm.Unit });
            }

            // The series cannot be empty here because a sample was just added. Index 0 is the
            // oldest sample and the last index is the newest.
            XMinRange = ProcessDataCollection[0].DateTime;
            XMaxRange = ProcessDataCollection[ProcessDataCollection.Count - 1].DateTime;

            if (Chart != null)
            {
                // Finds the first sample whose timestamp is less than 1 ms before the visible
                // right edge, or later than it. With 100 samples and the edge on sample 98, the
                // index is 98, 100 − 98 = 2 < 3, and the view follows the new value. If the edge
                // is on sample 50, 50 remain and the user's scroll position is kept.
                var sampleIndex = ProcessDataCollection.FindIndex(t => ((DateTime)Chart.AxisX.ActualVisualRange.ActualMaxValue).Subtract(t.DateTime).TotalMilliseconds < 1);
                var totalSampleCount = ProcessDataCollection.Count();

                // Auto-> scroll the graph to the last (i.e right) value whenever a new value is added to graph
                if (totalSampleCount - sampleIndex < 3)
                {
                    // This is the same guard as in the reset path, so that MaxValue and MinValue
                    // can be assigned.
                    if (Chart.AxisX.VisualRange == null)
                    {
                        Chart.AxisX.VisualRange = Chart.AxisX.ActualVisualRange;
                    }

                    // Set max value first before setting the MinValue  : else, min max doesnt get resetted properly in the
                    //  diagram
                    Chart.AxisX.VisualRange.MaxValue = dateTime;
                    // Only the right edge is pinned to the new timestamp. MinValue is cleared
                    // instead of being set to a fixed time.
                    Chart.AxisX.VisualRange.MinValue = null;
                }
            }
        }
    }
}
