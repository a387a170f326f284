/*
 * Holds bindable state for process-value charts. ChartValue carries one live series for the
 * observe page: axis bounds, thresholds, formatters, the current gauge reading and a LiveCharts
 * point collection. Each of its setters stores the value and then calls OnPropertyChanged with the
 * property name, with no equality check. TrendDataVm and ProcessDataValueWithTimeStamp carry a
 * latest reading and timestamped samples. TrendChartViewModel appends samples to a collection
 * capped at about one per second for 24 hours. It keeps the X range spanning all samples and,
 * while the DevExpress diagram is showing the newest data, moves the diagram's visible range to
 * follow each new sample.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Charts;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui.ViewModels
{
    public class ChartValue : CoreNotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// AxisYMin and AxisYMax are the displayed range, while the threshold pair holds the
        /// configured limits; the observe page keeps the displayed range at least as wide as the
        /// limits.
        /// </summary>
        private double _axisYMin;

        public double AxisYMin
        {
            get { return _axisYMin; }
            set
            {
                _axisYMin = value;
                OnPropertyChanged(nameof(AxisYMin));
            }
        }

        private double _axisYMinThreshold;
        public double AxisYMinThreshold {
            get { return _axisYMinThreshold; }
            set
            {
                _axisYMinThreshold = value;
                OnPropertyChanged(nameof(AxisYMinThreshold));
            }
        }

        private double _axisYMax;

        public double AxisYMax
        {
            get { return _axisYMax; }
            set
            {
                _axisYMax = value;
                OnPropertyChanged(nameof(AxisYMax));
            }
        }
        private double _axisYMaxThreshold;
        public double AxisYMaxThreshold
        {
            get { return _axisYMaxThreshold; }
            set
            {
                _axisYMaxThreshold = value;
                OnPropertyChanged(nameof(AxisYMaxThreshold));
            }
        }

        /// <summary>
        /// AxisXMin and AxisXMax hold DateTime tick counts stored as double.
        /// </summary>
        private double _axisXMin;

        public double AxisXMin
        {
            get { return _axisXMin; }
            set
            {
                _axisXMin = value;
                OnPropertyChanged(nameof(AxisXMin));
            }
        }

        private double _axisXMax;

        public double AxisXMax
        {
            get { return _axisXMax; }
            set
            {
                _axisXMax = value;
                OnPropertyChanged(nameof(AxisXMax));
            }
        }

        /// <summary>
        /// Receives a tick count and turns it back into a time label.
        /// </summary>
        private System.Func<double, string> _axisXFormatter;

        public System.Func<double, string> AxisXFormatter
        {
            get { return _axisXFormatter; }
            set
            {
                _axisXFormatter = value;
                OnPropertyChanged(nameof(AxisXFormatter));
            }
        }

        private System.Func<double, string> _axisYFormatter;
        public System.Func<double, string> AxisYFormatter
        {
            get { return _axisYFormatter; }
            set
            {
                _axisYFormatter = value;
                OnPropertyChanged(nameof(AxisYFormatter));
            }
        }

        private System.Func<double, string> _gaugeValueFormatter;

        public System.Func<double, string> GaugeValueFormatter
        {
            get { return _gaugeValueFormatter; }
            set
            {
                _gaugeValueFormatter = value;
                OnPropertyChanged(nameof(GaugeValueFormatter));
            }
        }

        /// <summary>
        /// Spacing between samples, in DateTime ticks.
        /// </summary>
        private double _axisXStep;

        public double AxisXStep
        {
            get { return _axisXStep; }
            set
            {
                _axisXStep = value;
                OnPropertyChanged(nameof(AxisXStep));
            }
        }

        /// <summary>
        /// Latest reading shown on the gauge; set to 0 while the page is faulted.
        /// </summary>
        private double _gaugeValue;

        public double GaugeValue
        {
            get { return _gaugeValue; }
            set
            {
                _gaugeValue = value;
                OnPropertyChanged(nameof(GaugeValue));
            }
        }

        /// <summary>
        /// The observe page adds and removes points in this collection in place rather than
        /// assigning a new one.
        /// </summary>
        private LiveCharts.ChartValues<Controls.MeasureModel> _chartValues;

        public LiveCharts.ChartValues<Controls.MeasureModel> ChartValues
        {
            get { return _chartValues; }
            set
            {
                _chartValues = value;
                OnPropertyChanged(nameof(ChartValues));
            }
        }

        private string _title;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }
    }

    #region TrendDataVm
    /// <summary>
    /// Carries a latest reading and unit, plus a Y-axis range that Update builds from minimum,
    /// maximum, extension factor and precision; it is the input to TrendChartViewModel.Update.
    /// </summary>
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

    #endregion

    /// <summary>
    /// One trend sample; a null Value and Unit mark a sample taken under an error condition.
    /// </summary>
    public class ProcessDataValueWithTimeStamp
	{
		public float? Value { get; set; }
		public DateTime DateTime { get; set; }
		public string Unit { get; set; }
    }

	public class TrendChartViewModel : CoreNotifyPropertyChanged
	{
		/// <summary>
		/// When executed, stores its parameter as Chart, which enables the follow-latest logic in
		/// Update.
		/// </summary>
		public ICommand ScrollZoomCommand { set; get; }									// Command for handling scroll to zooming

		/// <summary>
		/// 24 × 3600 = 86,400, one sample per second for 24 hours.
		/// </summary>
		public const long NumberOfTrendDataSamplesPer24Hours = 24 * 3600;
		private RangeSettings _chartYAxisSettings;
		private DateTime _xmaxRangeValue;
		private DateTime _xminRangeValue;

        public ObservableCollection<ProcessDataValueWithTimeStamp> ProcessDataCollection { set; get; } = new ObservableCollection<ProcessDataValueWithTimeStamp>();

        public XYDiagram2D Chart {set; get; }

		void ScrollZoomAction(object target)
		{
			// Any parameter that is not an XYDiagram2D throws InvalidCastException, and a null
			// parameter leaves Chart null.
			Chart = (XYDiagram2D)target; 
		}

		public TrendChartViewModel()
		{
            ScrollZoomCommand = new RelayCommand(ScrollZoomAction);
		}

		public RangeSettings ChartYAxisSettings
		{
			get { return _chartYAxisSettings; }
			set { OnPropertyChanged(ref _chartYAxisSettings, value); }
		}

		public DateTime XMinRange
		{
			get { return _xminRangeValue; }
			set { OnPropertyChanged(ref _xminRangeValue, value); }
		}

		public DateTime XMaxRange
		{
			get { return _xmaxRangeValue; }
			set { OnPropertyChanged(ref _xmaxRangeValue, value); }
		}


		/// <summary>
		/// A reset puts the diagram's visible range back to automatic, forgets the diagram and
		/// clears the samples. Update then trims, appends one sample, refreshes the X range and, if
		/// a diagram is held, may move its visible end.
		/// </summary>
		public void Update(bool resetTrend, bool errorCondition, TrendDataVm trendDataVm, DateTime dateTime)
        {
            if (resetTrend)
            {
                if(Chart!= null)
                {
                    // An explicit VisualRange is needed for SetAuto to act on, so the current
                    // actual range is copied in when none exists.
                    if (Chart.AxisX.VisualRange == null)
                    {
                        Chart.AxisX.VisualRange = Chart.AxisX.ActualVisualRange;
                    }
                    Chart.AxisX.VisualRange.SetAuto();
                    // With Chart cleared, the follow logic below stays off until ScrollZoomCommand
                    // runs again.
                    Chart = null;
                }
                
                ProcessDataCollection.Clear();
            }

            //Chart
            if (ProcessDataCollection.Count > NumberOfTrendDataSamplesPer24Hours)
            {
                ProcessDataCollection.RemoveAt(0);
            }

            // The Y-axis settings are replaced on every call, including error calls.
            ChartYAxisSettings = trendDataVm.ChartYAxisSettings;
            if (errorCondition)
			{
                ProcessDataCollection.Add(new ProcessDataValueWithTimeStamp
				{
				    DateTime = dateTime,
					Value = null,
                    Unit = null
                });
			}
			else
			{
                ProcessDataCollection.Add(new ProcessDataValueWithTimeStamp
				{
				    DateTime = dateTime,
					Value = trendDataVm.Value,
                    Unit = trendDataVm.Unit
                });
			}


		    // The collection is never empty here because a sample was just added.
		    XMinRange = ProcessDataCollection[0].DateTime;
		    XMaxRange = ProcessDataCollection[ProcessDataCollection.Count - 1].DateTime;
			
            if (Chart != null)
            {
                // Finds the first sample timestamped later than 1 ms before the visible range's
                // end, or -1 if none. For example, with 100 samples and the visible end at sample
                // 98's time, the index is 98 and 100 − 98 = 2 < 3, so the view follows. With the
                // end at sample 97, the result is 3 and the view stays where the user scrolled.
                int IndexofLastValue = ProcessDataCollection.ToList().FindIndex(t => ((DateTime)Chart.AxisX.ActualVisualRange.ActualMaxValue).Subtract(t.DateTime).TotalMilliseconds < 1);

                if (ProcessDataCollection.Count() - IndexofLastValue < 3)
                {
                    if (Chart.AxisX.VisualRange == null)
                    {
                        Chart.AxisX.VisualRange = Chart.AxisX.ActualVisualRange;
                    }
                    // Moves the visible end to the newest sample and clears the explicit start.
                    Chart.AxisX.VisualRange.MaxValue = dateTime;
                    Chart.AxisX.VisualRange.MinValue = null;
                }
            }
        }
    }
}
