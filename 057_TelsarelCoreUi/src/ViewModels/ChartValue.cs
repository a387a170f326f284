/*
 * Holds the display state of one live line chart and its gauge. That state is the shown Y range
 * together with the limits it must cover, a sliding time window on the X axis, the latest value,
 * the point list and the label formatters. Every setter stores the value and then raises a change
 * notification for that property without comparing old and new, so assigning an equal value still
 * notifies bound views. The observe page view model creates one of these per process value and
 * rewrites its axes on every timer tick.
 */
using System;
using LiveCharts;

namespace Telsarel.Core.Ui.ViewModels
{
    public class ChartValue : Shared.CoreNotifyPropertyChanged
    {
        /// <summary>
        /// Key of the parameter this chart shows; the observe page uses it to look the parameter up
        /// again on each tick.
        /// </summary>
        private string _name;
        private double _axisYMin;
        /// <summary>
        /// The threshold fields hold the parameter's configured min and max, while AxisYMin and
        /// AxisYMax hold the shown range, which the observe page widens so it covers both the
        /// limits and the plotted values.
        /// </summary>
        private double _axisYMinThreshold;
        private double _axisYMax;
        private double _axisYMaxThreshold;
        /// <summary>
        /// X axis bounds and step are DateTime tick counts, not seconds; for example a 1000 ms step
        /// is 10,000,000 ticks.
        /// </summary>
        private double _axisXMin;
        private double _axisXMax;
        private double _axisXStep;
        private double _gaugeValue;
        /// <summary>
        /// Points plotted on the chart; the observe page keeps at most 30 of them and marks failed
        /// reads with NaN values.
        /// </summary>
        private ChartValues<Controls.MeasureModel> _chartValues;
        private string _title;
        private Func<double, string> _axisXFormatter;
        private Func<double, string> _axisYFormatter;
        private Func<double, string> _gaugeValueFormatter;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public double AxisYMin
        {
            get => _axisYMin;
            set
            {
                _axisYMin = value;
                OnPropertyChanged(nameof(AxisYMin));
            }
        }

        public double AxisYMinThreshold
        {
            get => _axisYMinThreshold;
            set
            {
                _axisYMinThreshold = value;
                OnPropertyChanged(nameof(AxisYMinThreshold));
            }
        }

        public double AxisYMax
        {
            get => _axisYMax;
            set
            {
                _axisYMax = value;
                OnPropertyChanged(nameof(AxisYMax));
            }
        }

        public double AxisYMaxThreshold
        {
            get => _axisYMaxThreshold;
            set
            {
                _axisYMaxThreshold = value;
                OnPropertyChanged(nameof(AxisYMaxThreshold));
            }
        }

        public double AxisXMin
        {
            get => _axisXMin;
            set
            {
                _axisXMin = value;
                OnPropertyChanged(nameof(AxisXMin));
            }
        }

        public double AxisXMax
        {
            get => _axisXMax;
            set
            {
                _axisXMax = value;
                OnPropertyChanged(nameof(AxisXMax));
            }
        }

        public Func<double, string> AxisXFormatter
        {
            get => _axisXFormatter;
            set
            {
                _axisXFormatter = value;
                OnPropertyChanged(nameof(AxisXFormatter));
            }
        }

        public Func<double, string> AxisYFormatter
        {
            get => _axisYFormatter;
            set
            {
                _axisYFormatter = value;
                OnPropertyChanged(nameof(AxisYFormatter));
            }
        }

        public Func<double, string> GaugeValueFormatter
        {
            get => _gaugeValueFormatter;
            set
            {
                _gaugeValueFormatter = value;
                OnPropertyChanged(nameof(GaugeValueFormatter));
            }
        }

        public double AxisXStep
        {
            get => _axisXStep;
            set
            {
                _axisXStep = value;
                OnPropertyChanged(nameof(AxisXStep));
            }
        }

        public double GaugeValue
        {
            get => _gaugeValue;
            set
            {
                _gaugeValue = value;
                OnPropertyChanged(nameof(GaugeValue));
            }
        }

        public ChartValues<Controls.MeasureModel> ChartValues
        {
            get => _chartValues;
            set
            {
                _chartValues = value;
                OnPropertyChanged(nameof(ChartValues));
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }
    }
}
