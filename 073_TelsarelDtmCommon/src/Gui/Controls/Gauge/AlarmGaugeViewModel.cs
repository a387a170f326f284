using System.Windows.Media;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// ViewModel for Alarm Gauge
    /// </summary>
    public class AlarmGaugeViewModel : CoreNotifyPropertyChanged, IGaugeViewModel
    {
        private float _currentValue;

        private RangeSettings _gaugeSettings;

        private QualitativeMarkers _qualitativeMarkers;

        private QualitativeRanges _qualitativeRanges;

        /// <summary>
        /// Gets or sets the gauge settings.
        /// </summary>
        /// <value>The gauge settings.</value>
        public RangeSettings GaugeSettings
        {
            get => _gaugeSettings;
            set => OnPropertyChanged(ref this._gaugeSettings, value, nameof(GaugeSettings));
        }

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        /// <value>The current value.</value>
        public float CurrentValue
        {
            get => _currentValue;
            set => OnPropertyChanged(ref this._currentValue, value, nameof(CurrentValue));
        }

        /// <summary>
        /// Gets or sets the qualitative ranges.
        /// </summary>
        /// <value>The qualitative ranges.</value>
        public QualitativeRanges QualitativeRanges
        {
            get => _qualitativeRanges;
            set => OnPropertyChanged(ref this._qualitativeRanges, value, nameof(QualitativeRanges));
        }

        /// <summary>
        /// Gets or sets the qualitative markers.
        /// </summary>
        /// <value>The qualitative markers.</value>
        public QualitativeMarkers QualitativeMarkers
        {
            get => _qualitativeMarkers;
            set => OnPropertyChanged(ref this._qualitativeMarkers, value, nameof(QualitativeMarkers));
        }
			
        /// <summary>
        /// Updates the specified minimum.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        /// <param name="extensionWidthFactor">The extension width factor.</param>
        /// <param name="precision">The precision.</param>
        /// <param name="value">The value.</param>
        /// <param name="lowLimit">The low limit.</param>
        /// <param name="lowHysteresis">The low hysteresis.</param>
        /// <param name="lowIsActive">if set to <c>true</c> [low is active].</param>
        /// <param name="highLimit">The high limit.</param>
        /// <param name="highHysteresis">The high hysteresis.</param>
        /// <param name="highIsActive">if set to <c>true</c> [high is active].</param>
        public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value, double? lowLimit, double? lowHysteresis, bool lowIsActive, double? highLimit, double? highHysteresis, bool highIsActive)
        {
            // Set this first: the range bars below read its ExtendedMinimum and ExtendedMaximum.
            GaugeSettings = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);
			CurrentValue = value;
			// Fresh collections are filled and then assigned at the end, so each change
			// notification carries the complete lists.
			QualitativeRanges qualitativeRanges = new QualitativeRanges();
            QualitativeMarkers qualitativeMarkers = new QualitativeMarkers();

            // The low region runs from the extended minimum up to the low limit. It is orange when
            // active and light grey otherwise.
            if (lowLimit != null)
            {
                Color lowLimitColor = Colors.LightGray;
                bool lowisActive = false;
                if (lowIsActive)
                {
                    lowLimitColor = Colors.Orange;
                    lowisActive = true;
                }

                qualitativeRanges.QualitativeRangesList.Add(new QualitativeRange { Color = lowLimitColor,
                    IsActive = lowisActive, IsVisible = true, RegionName = "L", Maximum = lowLimit.Value, Minimum = GaugeSettings.ExtendedMinimum });

                // A hysteresis marker is added only for an active alarm. It sits above the limit,
                // so limit 10 with hysteresis 2 puts it at 12.
                if (lowHysteresis != null && lowIsActive)
                {
                    qualitativeMarkers.QualitativeMarkerList.Add(new QualitativeMarker { Color =  Colors.Orange, Value = lowLimit.Value + lowHysteresis.Value,
                        IsActive = true, IsVisible = true , MarkerName = "H" });
                }
            }

	        // The high region runs from the high limit up to the extended maximum, and is coloured
	        // like the low one.
	        if (highLimit != null)
	        {
	            Color highLimitColor = Colors.LightGray;
	            bool highisActive = false;
	            if (highIsActive)
	            {
	                highLimitColor = Colors.Orange;
	                highisActive = true;
	            }

	            qualitativeRanges.QualitativeRangesList.Add(new QualitativeRange
	            {
	                Color = highLimitColor,
	                IsActive = highisActive,
	                IsVisible = true,
	                RegionName = "H",
	                Maximum = GaugeSettings.ExtendedMaximum,
	                Minimum = highLimit.Value
	            });

	            // The high marker sits below the limit, so limit 90 with hysteresis 2 puts it at
	            // 88.
	            if (highHysteresis != null && highIsActive)
	            {
	                qualitativeMarkers.QualitativeMarkerList.Add(new QualitativeMarker { Color = Colors.Orange, Value = highLimit.Value - highHysteresis.Value,
	                    IsActive = true , IsVisible = true, MarkerName = "H" });
	            }
            }

			this.QualitativeRanges = qualitativeRanges;
			this.QualitativeMarkers = qualitativeMarkers;

		}
    }
}
