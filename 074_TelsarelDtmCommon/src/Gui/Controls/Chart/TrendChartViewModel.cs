namespace Telsarel.Dtm.Common.Gui.Controls.Chart
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using DevExpress.Xpf.Charts;

    /// <summary>
    /// Trend Data that can be displayed in a chart
    /// </summary>
    public class TrendDataVm
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public float? Value { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// A public field rather than a property, so changes to it raise no notification; the chart
        /// view model copies it on each Update.
        /// </summary>
        public RangeSettings ChartYAxisSettings;

        #endregion

        #region Methods

        /// <summary>
        /// Updates the specified minimum.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        /// <param name="extensionWidthFactor">The extension dim.</param>
        /// <param name="precision">The precision.</param>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value, string unit)
        {
            var chartYAxisSettings = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);
            ChartYAxisSettings = chartYAxisSettings;

            Value = value;
            Unit = unit;
        }

        #endregion
    }

    /// <summary>
    /// Represents the Trend Data with its timestamp
    /// </summary>
    public class ProcessDataValueWithTimeStamp
    {
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public float? Value { get; set; }

        /// <summary>
        /// Gets or sets the date time.
        /// </summary>
        /// <value>
        /// The date time.
        /// </value>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; set; }
    }

    /// <summary>
    /// View model for the trend chart
    /// </summary>
    public class TrendChartViewModel : CoreNotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// One sample per second for 24 hours: 24 × 60 × 60 = 86400.
        /// </summary>
        public const long NumberOfTrendDataSamplesPer24Hours = 86400;

        #endregion

        #region Fields

        private RangeSettings _chartYAxisSettings;
        private DateTime _xmaxRangeValue;
        private DateTime _xminRangeValue;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the scroll zoom command.
        /// </summary>
        /// <value>
        /// The scroll zoom command.
        /// </value>
        public ICommand ScrollZoomCommand { get; set; }

        /// <summary>
        /// Gets or sets the chart.
        /// </summary>
        /// <value>
        /// The chart.
        /// </value>
        public XYDiagram2D Chart { get; set; }

        /// <summary>
        /// The command parameter has to be the diagram; any other object throws on the cast.
        /// </summary>
        private void ScrollZoomAction(object target)
        {
            this.Chart = (XYDiagram2D)target;
        }

        /// <summary>
        /// Gets or sets the process data collection.
        /// </summary>
        /// <value>
        /// The process data collection.
        /// </value>
        public ObservableCollection<ProcessDataValueWithTimeStamp> ProcessDataCollection { get; set; }
        #endregion

        public TrendChartViewModel()
            :base()
        {
            #region Chart

            this.ProcessDataCollection = new ObservableCollection<ProcessDataValueWithTimeStamp>();

            this.ScrollZoomCommand = new SydaRio.DtmManager.Gui.ViewModel.RelayCommand(this.ScrollZoomAction);

            #endregion
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the Chart y axis settings.
        /// </summary>
        /// <value>
        /// The chart y axis settings.
        /// </value>
        public RangeSettings ChartYAxisSettings
        {
            get
            {
                return _chartYAxisSettings;
            }

            set
            {
                OnPropertyChanged(ref _chartYAxisSettings, value, nameof(ChartYAxisSettings));
            }
        }

        /// <summary>
        /// Gets or sets the x min range.
        /// </summary>
        /// <value>
        /// The x min range.
        /// </value>
        public DateTime XMinRange
        {
            get
            {
                return _xminRangeValue;
            }

            set
            {
                OnPropertyChanged(ref _xminRangeValue, value, nameof(XMinRange));
            }
        }

        /// <summary>
        /// Gets or sets the x max range.
        /// </summary>
        /// <value>
        /// The x max range.
        /// </value>
        public DateTime XMaxRange
        {
            get
            {
                return _xmaxRangeValue;
            }
            set
            {
                OnPropertyChanged(ref _xmaxRangeValue, value, nameof(XMaxRange));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Updates the specified Chart.
        /// </summary>
        /// <param name="resetTrend">if set to <c>true</c> [reset].</param>
        /// <param name="errorCondition">if set to <c>true</c> [error].</param>
        /// <param name="trendDataVm">The trend.</param>
        /// <param name="dateTime"></param>
        public void Update(bool resetTrend, bool errorCondition, TrendDataVm trendDataVm, DateTime dateTime)
        {
            // A reset returns the X axis to automatic range and drops the diagram reference before
            // clearing the data.
            if (resetTrend)
            {
                if (this.Chart != null)
                {
                    if (this.Chart.AxisX.VisualRange == null)
                    {
                        // VisualRange may be unset until the user scrolls or zooms, so the actual
                        // range is copied in first to have an object to reset.
                        this.Chart.AxisX.VisualRange = ((Axis2D)this.Chart.AxisX).ActualVisualRange;
                    }

                    this.Chart.AxisX.VisualRange.SetAuto();
                    this.Chart = null; // Chart has to be destroyed so it doesn't bother with dynamically changed content
                }

                this.ProcessDataCollection.Clear();
            }

            // At most one sample is removed per call, so the collection keeps about 86400 entries
            // when one value arrives per update.
            if (this.ProcessDataCollection.Count > NumberOfTrendDataSamplesPer24Hours)
            {
                // The oldest sample is removed, so XMinRange follows the last 24 hours.
                this.ProcessDataCollection.RemoveAt(0);
            }

            this.ChartYAxisSettings = trendDataVm.ChartYAxisSettings;

            // An error still adds a point with a null value, leaving a gap in the line at that
            // time.
            if (errorCondition)
            {
                this.ProcessDataCollection.Add(new ProcessDataValueWithTimeStamp()
                {
                    DateTime = dateTime,
                    Value = null,
                    Unit = null
                });
            }
            else
            {
                this.ProcessDataCollection.Add(new ProcessDataValueWithTimeStamp()
                {
                    DateTime = dateTime,
                    Value = trendDataVm.Value,
                    Unit = trendDataVm.Unit
                });
            }

            // The X range spans the first to the last sample; the collection is never empty here
            // because a sample was just added.
            XMinRange = this.ProcessDataCollection[0].DateTime;
            XMaxRange = this.ProcessDataCollection[this.ProcessDataCollection.Count - 1].DateTime;

            if (this.Chart != null)
            {
                // check if there are at least 2 entries, otherwise the chart moves magically from a scrolled position
                var startScrollingIndex = ProcessDataCollection.FindIndex(t =>
                    ((DateTime)this.Chart.AxisX.ActualVisualRange.ActualMaxValue - t.DateTime).TotalMilliseconds < 1.0d);

                // If the visible edge is within the last two samples, or no sample matched (index
                // -1 makes the difference large), the view follows the newest value; otherwise a
                // view the user has scrolled back stays put.
                if (this.ProcessDataCollection.Count() - startScrollingIndex < 3)
                {
                    if (this.Chart.AxisX.VisualRange == null)
                    {
                        this.Chart.AxisX.VisualRange = ((Axis2D)Chart.AxisX).ActualVisualRange;
                    }

                    this.Chart.AxisX.VisualRange.MaxValue = dateTime;
                    // Clearing MinValue lets the chart choose the lower bound while the upper
                    // bound sticks to the newest timestamp.
                    this.Chart.AxisX.VisualRange.MinValue = null;
                }
            }
        }
        #endregion
    }
}
