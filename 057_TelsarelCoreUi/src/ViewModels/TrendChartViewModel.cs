/*
 * Keeps a time-stamped trend of one value for a chart and lets the visible X range follow new
 * samples while the newest data is in view. TrendDataVm carries the latest value, its unit and its
 * Y range. TrendChartViewModel.Update appends that value as a sample, or appends a null sample on
 * error so the line breaks. The diagram reaches the view model only through ScrollZoomCommand,
 * whose argument becomes Chart. Update uses that diagram to decide whether the visible window
 * stays pinned to the newest sample.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Charts;
using Telsarel.Core.Shared;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Telsarel.Core.Ui.ViewModels
{
    public class TrendDataVm
    {
        public float? Value { get; set; }

        public string Unit { get; set; }

        public RangeSettings ChartYAxisSettings;

        public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value, string unit)
        {
            ChartYAxisSettings = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);
            Value = value;
            Unit = unit;
        }
    }

    public class ProcessDataValueWithTimeStamp
    {
        public float? Value { get; set; }

        public DateTime DateTime { get; set; }

        public string Unit { get; set; }
    }

    public class TrendChartViewModel : CoreNotifyPropertyChanged
    {
        public ICommand ScrollZoomCommand { get; set; }

        /// <summary>
        /// Define real chart over to access X Axis.
        /// </summary>
        public XYDiagram2D Chart { get; set; }

        private void ScrollZoomAction(object target)
        {
            Chart = (XYDiagram2D)target;
        }

        public ObservableCollection<ProcessDataValueWithTimeStamp> ProcessDataCollection { get; set; } = new ObservableCollection<ProcessDataValueWithTimeStamp>();

        public TrendChartViewModel()
        {
            ScrollZoomCommand = new RelayCommand(ScrollZoomAction);
        }

        private RangeSettings _chartYAxisSettings;
        public RangeSettings ChartYAxisSettings
        {
            get { return _chartYAxisSettings; }
            set { OnPropertyChanged(ref _chartYAxisSettings, value, nameof(ChartYAxisSettings)); }
        }

        private DateTime _xmaxRangeValue;
        public DateTime XMinRange
        {
            get { return _xminRangeValue; }
            set { OnPropertyChanged(ref _xminRangeValue, value, nameof(XMinRange)); }
        }

        private DateTime _xminRangeValue;
        public DateTime XMaxRange
        {
            get { return _xmaxRangeValue; }
            set { OnPropertyChanged(ref _xmaxRangeValue, value, nameof(XMaxRange)); }
        }

        /// <summary>
        /// 86,400 samples; the oldest sample is dropped once the count goes past this.
        /// </summary>
        public const long NumberOfTrendDataSamplesPer24Hours = 24 * 60 * 60;    // 1 measurement every second for 24 hours


        public void Update(bool resetTrend, bool errorCondition, TrendDataVm trendDataVm, DateTime dateTime)
        {
            // A reset puts the X range back into automatic mode, forgets the captured diagram and
            // clears all samples.
            if (resetTrend)
            {
                if (Chart != null)
                {
                    if (Chart.AxisX.VisualRange == null)
                    {
                        Chart.AxisX.VisualRange = Chart.AxisX.ActualVisualRange;
                    }
                    Chart.AxisX.VisualRange.SetAuto();

                    Chart = null;
                }
                ProcessDataCollection.Clear();
            }

            // Checked before the add, so the collection can hold one more than the limit: at
            // 86,401 one sample is removed and the new one brings the count back to 86,401.
            if (ProcessDataCollection.Count > NumberOfTrendDataSamplesPer24Hours)
            {
                ProcessDataCollection.RemoveAt(0);
            }

            ChartYAxisSettings = trendDataVm.ChartYAxisSettings;

            if (errorCondition)
            {
                ProcessDataCollection.Add(new ProcessDataValueWithTimeStamp { DateTime = dateTime, Value = null, Unit = null });
            }
            else
            {
                ProcessDataCollection.Add(new ProcessDataValueWithTimeStamp { DateTime = dateTime, Value = trendDataVm.Value, Unit = trendDataVm.Unit });
            }

            // The full X range runs from the oldest to the newest sample.
            XMinRange = ProcessDataCollection[0].DateTime;
            XMaxRange = ProcessDataCollection[ProcessDataCollection.Count - 1].DateTime;

            if (Chart != null)
            {
                // Finds the first sample stamped no earlier than 1 ms before the right edge of the
                // visible range.
                var index = ProcessDataCollection.FindIndex(t => ((DateTime)Chart.AxisX.ActualVisualRange.ActualMaxValue).Subtract(t.DateTime).TotalMilliseconds < 1);
                // If that sample is one of the last two, the newest data is in view, so the right
                // edge moves to the new sample and the left bound is cleared; with 100 samples an
                // index of 98 follows, while 97 does not.
                if (ProcessDataCollection.Count() - index < 3)
                {
                    //In this case user has zoomed till last data in graph,so autoranging code need to be applied
                    if (Chart.AxisX.VisualRange == null)
                    {
                        Chart.AxisX.VisualRange = Chart.AxisX.ActualVisualRange;
                    }

                    Chart.AxisX.VisualRange.MaxValue = dateTime;
                    Chart.AxisX.VisualRange.MinValue = null;
                }
            }
        }
    }
}
