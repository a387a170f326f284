/*
 * Holds the current value and range settings for a gauge as bindable properties. Update builds a
 * new RangeSettings from the four scale numbers and assigns it, then assigns the value. Each
 * assignment raises its own change notification through CoreNotifyPropertyChanged.
 */
namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    public class ValueGaugeViewModel : CoreNotifyPropertyChanged, IGaugeViewModel
    {
        private float _currentValue;
        private RangeSettings _gaugeSettings;

        public RangeSettings GaugeSettings
        {
            get
            {
                return _gaugeSettings;
            }

            set
            {
                OnPropertyChanged(ref _gaugeSettings, value, "GaugeSettings");
            }
        }

        public float CurrentValue
        {
            get
            {
                return _currentValue;
            }

            set
            {
                OnPropertyChanged(ref _currentValue, value, "CurrentValue");
            }
        }

        /// <summary>
        /// The settings are assigned before the value, so listeners already see the new range when
        /// CurrentValue changes.
        /// </summary>
        public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value)
        {
            var gaugeSettings = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);
            GaugeSettings = gaugeSettings;
            CurrentValue = value;
        }
    }
}
