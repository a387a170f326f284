/*
 * GaugeSettings is a plain set of scale bounds. Its defaults are a 0 to 100 range, 10 major
 * intervals, 2 minor intervals and the "N0" tick format. DeviceMonitoringGaugeVm shows the analog
 * input against a monitoring threshold, and it caches its last inputs so that Update redoes only
 * the work that changed. It rebuilds the scale when the range or the measuring method changes. It
 * rebuilds the active zone and the hysteresis marker when the scale or a threshold input changes.
 * It refreshes the value and the needle on every call. The scale must be built before the zone,
 * because the top of the zone is read from GaugeSettings.ExtendedMaximum.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
    public class GaugeSettings
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;

        public double ExtendedMinimum { get; set; }
        public double ExtendedMaximum { get; set; } = 100;

        public int MajorIntervals { get; set; } = 10;
        public int MinorIntervals { get; set; } = 2;
        public string MajorTickFormat { get; set; } = "N0";
    }

    internal class DeviceMonitoringGaugeVm : ViewModelElement, IRangeGaugeVm
    {
        /// <summary>
        /// The range lookups are keyed by range index. One is used for TrueRMS and the other for
        /// every other measuring method.
        /// </summary>
        private readonly IDictionary<int, RangeInfo> _rangeInfoLookupAvg;
        private readonly IDictionary<int, RangeInfo> _rangeInfoLookupRms;
        private readonly QualitativeRange _activeRange;
        private readonly QualitativeMarker _hysteresisMarker;

        /// <summary>
        /// The value -1 makes the first Update with any real range index count as a change, so
        /// GaugeSettings gets built.
        /// </summary>
        private int _range = -1;
        private AIMeasuringMethods _measuringMethod;
        private double _threshold;
        private double _hysteresis;
        private bool _isActive;

        public DeviceMonitoringGaugeVm(Guid deviceType)
        {
            _rangeInfoLookupAvg = ObserveDefinitions.GetRangeInfoLookup(deviceType, true);
            _rangeInfoLookupRms = ObserveDefinitions.GetRangeInfoLookup(deviceType, false);

            _activeRange = new QualitativeRange
            {
                Color = Colors.DarkGreen,
                IsActive = false,
                IsVisible = true,
                RegionName = "Active"
            };
            QualitativeRanges = new QualitativeRanges { _activeRange };

            _hysteresisMarker = new QualitativeMarker()
            {
                Color = Colors.Green,
                IsActive = true,
                IsVisible = true,
                MarkerName = "Hysteresis"
            };
            QualitativeMarkers = new QualitativeMarkers() { _hysteresisMarker };
        }

        // Data to bind
        public double CurrentValue { get; private set; }

        public QualitativeRanges QualitativeRanges { get; private set; }

        public QualitativeMarkers QualitativeMarkers { get; private set; }

        public bool NeedleIsVisible { get; private set; }

        public GaugeSettings GaugeSettings { get; private set; }

        public void Update(double currentValue, int inputRange, AIMeasuringMethods measuringMethod, double threshold, double hysteresis, bool isActive, bool valueOutOfRange)
        {
            var dataChanged = _range != inputRange || _measuringMethod != measuringMethod;
            if (dataChanged)
            {
                _range = inputRange;
                _measuringMethod = measuringMethod;

                // The indexer throws KeyNotFoundException for a range index that the chosen lookup
                // does not contain.
                var rangeInfo = measuringMethod == AIMeasuringMethods.TrueRMS ? _rangeInfoLookupRms[_range] : _rangeInfoLookupAvg[_range];

                // The scale is extended by 19% of the span on each side. For example, a range of 0
                // to 20 gives a delta of 3.8 and an extended scale from -3.8 to 23.8.
                var delta = (rangeInfo.RangeEnd - rangeInfo.RangeStart) * 0.19;
                // MinorIntervals and MajorTickFormat keep their defaults of 2 and "N0". A new
                // object is created on every change, so the binding receives a new reference.
                GaugeSettings = new GaugeSettings
                {
                    Maximum = rangeInfo.RangeEnd,
                    Minimum = rangeInfo.RangeStart,
                    MajorIntervals = rangeInfo.MajorIntervals,
                    ExtendedMinimum = rangeInfo.RangeStart - delta,
                    ExtendedMaximum = rangeInfo.RangeEnd + delta
                };

                InvokePropertyChanged(nameof(GaugeSettings));
            }

            // update zone and marker
            if (dataChanged || threshold != _threshold || hysteresis != _hysteresis || isActive != _isActive)
            {
                _threshold = threshold;
                _hysteresis = hysteresis;
                _isActive = isActive;

                // The zone runs from the threshold to the extended maximum, so it also covers the
                // overrange area above the range end. IsActive switches its highlight on or off.
                _activeRange.Minimum = _threshold;
                _activeRange.Maximum = GaugeSettings.ExtendedMaximum;
                _activeRange.IsActive = _isActive;

                if (_isActive)
                {
                    // The hysteresis is a percentage of the threshold. Math.Abs keeps the marker
                    // below the threshold even when the threshold is negative. For example, a
                    // threshold of 8 with a hysteresis of 5 puts the marker at 7.6, and a
                    // threshold of -8 puts it at -8.4.
                    var hysteresisValue = Math.Abs(_threshold * hysteresis / 100);
                    _hysteresisMarker.Value = _threshold - hysteresisValue;
                    // The collections are replaced rather than changed, so the bound properties
                    // get new references. When monitoring is inactive, the marker is removed
                    // completely.
                    QualitativeMarkers = new QualitativeMarkers { _hysteresisMarker };
                }
                else
                {
                    QualitativeMarkers = new QualitativeMarkers();
                }

                QualitativeRanges = new QualitativeRanges { _activeRange };

                InvokePropertyChanged(nameof(QualitativeRanges));
                InvokePropertyChanged(nameof(QualitativeMarkers));
            }

            // update needle visibility
            UpdateNeedleVisibility(!valueOutOfRange);

            // update value
            CurrentValue = currentValue;
            InvokePropertyChanged(nameof(CurrentValue));
        }

        /// <summary>
        /// A notification is raised only when visibility actually changes. Out-of-range values hide
        /// the needle.
        /// </summary>
        private void UpdateNeedleVisibility(bool needleIsVisible)
        {
            if (NeedleIsVisible != needleIsVisible)
            {
                NeedleIsVisible = needleIsVisible;
                InvokePropertyChanged(nameof(NeedleIsVisible));
            }
        }
    }
}
