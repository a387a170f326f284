/*
 * Turns alarm limits into bindable gauge state. Update builds the scale settings and stores the
 * current value. It then rebuilds the shaded ranges and hysteresis markers from whichever low and
 * high limits are supplied. The four properties are assigned through the base class change helper
 * so a bound gauge can redraw. Update replaces the range and marker collections with new objects
 * instead of editing the existing ones.
 */
using System.Windows.Media;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui.ViewModels
{
    public class AlarmGaugeViewModel : CoreNotifyPropertyChanged, IGaugeViewModel
    {
        private float _currentValue;

        private RangeSettings _gaugeSettings;

        private QualitativeMarkers _qualitativeMarkers;

        private QualitativeRanges _qualitativeRanges;

        public QualitativeRanges QualitativeRanges
        {
            get { return _qualitativeRanges; }
            set
            {
                OnPropertyChanged(ref _qualitativeRanges, value);
            }
        }

        public QualitativeMarkers QualitativeMarkers
        {
            get { return _qualitativeMarkers; }
            set
            {
                OnPropertyChanged(ref _qualitativeMarkers, value);
            }
        }

        public RangeSettings GaugeSettings
        {
            get { return _gaugeSettings; }
            set
            {
                OnPropertyChanged(ref _gaugeSettings, value);
            }
        }

        public float CurrentValue
        {
            get { return _currentValue; }
            set
            {
                OnPropertyChanged(ref _currentValue, value);
            }
        }

        /// <summary>
        /// Builds everything from the arguments alone, so each call fully replaces the previous
        /// gauge state.
        /// </summary>
        public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value, double? lowLimit, double? lowHysteresis, bool lowIsActive, double? highLimit, double? highHysteresis, bool highIsActive)
        {
            RangeSettings gaugeSettings = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);

            // Must be assigned before the ranges are built, because the low region starts at
            // GaugeSettings.ExtendedMinimum and the high region ends at ExtendedMaximum.
            GaugeSettings = gaugeSettings;
            CurrentValue = value;

            var qRange = new QualitativeRanges();
            var qMarkers = new QualitativeMarkers();

            // A null low limit adds no region and no marker. Otherwise the region spans from the
            // extended minimum up to the limit, orange and active when lowIsActive and light grey
            // otherwise.
            if (lowLimit != null)
            {
                Color color = Colors.LightGray;
                bool isActive = false;
                if (lowIsActive)
                {
                    color = Colors.Orange;
                    isActive = true;
                }
                qRange.QualitativeRangesList.Add(new QualitativeRange() { Color = color, IsActive = isActive, IsVisible = true, RegionName = "L", Maximum = lowLimit.Value, Minimum = GaugeSettings.ExtendedMinimum });

                // The marker sits above the limit by the hysteresis, so limit 20 with hysteresis 2
                // puts it at 22. It is added only while the low alarm is active.
                if (lowHysteresis != null && lowIsActive)
                {
                    qMarkers.QualitativeMarkerList.Add(new QualitativeMarker() { Color = Colors.Orange, Value = lowLimit.Value + lowHysteresis.Value, IsActive = true, IsVisible = true, MarkerName = "H" });
                }
            }

            // Mirrors the low case: the region runs from the limit to the extended maximum, and
            // the marker sits below the limit, so limit 80 with hysteresis 5 gives 75.
            if (highLimit != null)
            {
                Color color = Colors.LightGray;
                bool isActive = false;
                if (highIsActive)
                {
                    color = Colors.Orange;
                    isActive = true;
                }
                qRange.QualitativeRangesList.Add(new QualitativeRange() { Color = color, IsActive = isActive, IsVisible = true, RegionName = "H", Maximum = GaugeSettings.ExtendedMaximum, Minimum = highLimit.Value });

                if (highHysteresis != null && highIsActive)
                {
                    qMarkers.QualitativeMarkerList.Add(new QualitativeMarker() { Color = Colors.Orange, Value = highLimit.Value - highHysteresis.Value, IsActive = true, IsVisible = true, MarkerName = "H" });
                }
            }

            // Published last, so the view gets complete lists holding zero, one or two entries
            // each.
            QualitativeRanges = qRange;
            QualitativeMarkers = qMarkers;
        }
    }
}
