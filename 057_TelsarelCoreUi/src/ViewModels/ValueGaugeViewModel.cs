/*
 * Holds a gauge's range settings and current value for binding, with each setter going through the
 * base class's OnPropertyChanged helper. Update builds a new RangeSettings from the limits,
 * extension factor and precision, then assigns it before the value, so listeners see the new range
 * before the new value.
 */
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui.ViewModels
{
    public class ValueGaugeViewModel : CoreNotifyPropertyChanged, IGaugeViewModel
    {
        public RangeSettings GaugeSettings
        {
            get
            {
                return _gaugeSettings;
            }
            set
            {
                OnPropertyChanged(ref _gaugeSettings, value, nameof(GaugeSettings));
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
                OnPropertyChanged(ref _currentValue, value, nameof(CurrentValue));
            }
        }
        private float _currentValue;

        private RangeSettings _gaugeSettings;

        public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value)
        {
            var range = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);
            GaugeSettings = range;
            CurrentValue = value;
        }
    }
}
