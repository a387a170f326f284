/*
 * Builds the display state of a gauge with optional low and high alarm bands. Update turns a
 * range, a precision and a reading into RangeSettings and a current value, then derives colored
 * QualitativeRange bands and hysteresis QualitativeMarker lines from the limits. Each property
 * setter goes through OnPropertyChanged, so a bound view is notified when Update assigns new
 * objects. GaugeSettings must be assigned before the bands are built, because their outer edges
 * come from its ExtendedMinimum and ExtendedMaximum. The range and marker collections are built
 * new on every call, so bands from an earlier call never carry over.
 */
namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    using System.Windows.Media;

    public class AlarmGaugeViewModel : CoreNotifyPropertyChanged, IGaugeViewModel
    {
        #region Fields

        private float _currentValue;
        private RangeSettings _gaugeSettings;
        private QualitativeMarkers _qualitativeMarkers;
        private QualitativeRanges _qualitativeRanges;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the gauge settings.
        /// </summary>
        /// <value>
        /// The gauge settings.
        /// </value>
        public RangeSettings GaugeSettings
        {
            get
            {
                return _gaugeSettings;
            }

            set
            {
                // OnPropertyChanged receives the backing field by reference together with the new
                // value and the property name, so storing and notifying happen in one place.
                OnPropertyChanged(ref _gaugeSettings, value, nameof(GaugeSettings));
            }
        }

        public float CurrentValue
        {
            get
            {
                return this._currentValue;
            }

            set
            {
                OnPropertyChanged(ref _currentValue, value, nameof(CurrentValue));
            }
        }

        public QualitativeRanges QualitativeRanges
        {
            get
            {
                return _qualitativeRanges;
            }

            set
            {
                OnPropertyChanged(ref _qualitativeRanges, value, nameof(QualitativeRanges));
            }
        }

        public QualitativeMarkers QualitativeMarkers
        {
            get
            {
                return _qualitativeMarkers;
            }

            set
            {
                OnPropertyChanged(ref _qualitativeMarkers, value, nameof(QualitativeMarkers));
            }
        }
        #endregion

        /// <summary>
        /// For example, lowLimit 10, lowHysteresis 2 and lowIsActive true give an orange band from
        /// ExtendedMinimum to 10 plus a marker at 12, while highLimit 90, highHysteresis 5 and
        /// highIsActive true give an orange band from 90 to ExtendedMaximum plus a marker at 85.
        /// </summary>
        public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value, double? lowLimit, double? lowHysteresis, bool lowIsActive, double? highLimit, double? highHysteresis, bool highIsActive)
        {
            var gaugeSettings = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);
            GaugeSettings = gaugeSettings;

            CurrentValue = value;

            var qualitativeRanges = new QualitativeRanges();
            var qualitativeMarkers = new QualitativeMarkers();

            // A null low limit adds neither the low band nor its marker, whatever the hysteresis
            // and active flag say.
            if (lowLimit != null)
            {
                // An inactive limit still gets a visible band, drawn light gray with IsActive
                // false; only an active one is colored orange.
                var lowColor = Colors.LightGray;
                var lowLimitActiveColoring = false;

                if (lowIsActive)
                {
                    lowColor = Colors.Orange;
                    lowLimitActiveColoring = true;
                }

                qualitativeRanges.Add(new QualitativeRange()
                    {
                        Color = lowColor,
                        IsActive = lowLimitActiveColoring,
                        IsVisible = true,
                        RegionName = "L",
                        Maximum = lowLimit.Value,
                        Minimum = GaugeSettings.ExtendedMinimum
                    });

                // The marker needs both a hysteresis value and an active limit, and it sits above
                // the low limit: limit 10 with hysteresis 2 puts it at 12.
                if (lowHysteresis != null && lowIsActive)
                {
                    qualitativeMarkers.Add(new QualitativeMarker()
                        {
                            Color = Colors.Orange,
                            Value = lowLimit.Value + lowHysteresis.Value,
                            IsActive = true,
                            IsVisible = true,
                            MarkerName = "H"
                        });
                }
            }

            if (highLimit != null)
            {
                var highColor = Colors.LightGray;
                var highLimitActiveColoring = false;

                if (highIsActive)
                {
                    highColor = Colors.Orange;
                    highLimitActiveColoring = true;
                }

                // The high band runs from the limit up to the extended maximum of the settings
                // assigned above.
                qualitativeRanges.Add(new QualitativeRange()
                    {
                        Color = highColor,
                        IsActive = highLimitActiveColoring,
                        IsVisible = true,
                        RegionName = "H",
                        Maximum = GaugeSettings.ExtendedMaximum,
                        Minimum = highLimit.Value
                    });

                // Here the hysteresis is subtracted, so the marker sits below the high limit:
                // limit 90 with hysteresis 5 puts it at 85.
                if (highHysteresis != null && highIsActive)
                {
                    qualitativeMarkers.Add(new QualitativeMarker()
                    {
                        Color = Colors.Orange,
                        Value = highLimit.Value - highHysteresis.Value,
                        IsActive = true,
                        IsVisible = true,
                        MarkerName = "H"
                    });
                }
            }

            // The collections are assigned only after they are fully populated, so the
            // notification for each property already carries every band and marker.
            this.QualitativeRanges = qualitativeRanges;
            this.QualitativeMarkers = qualitativeMarkers;
        }
    }
}
