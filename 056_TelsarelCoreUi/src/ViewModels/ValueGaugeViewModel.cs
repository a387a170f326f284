/*
 * Holds a gauge's range and current reading for binding. Update builds a new RangeSettings from
 * minimum, maximum, extension width factor and precision. It assigns that range before the value,
 * so the range is already in place when the new reading arrives.
 */
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui.ViewModels
{
    #region ValueGaugeViewModel
    public class ValueGaugeViewModel : CoreNotifyPropertyChanged, IGaugeViewModel
	{
		private float _currentValue;

		private RangeSettings _gaugeSettings;

		public RangeSettings GaugeSettings
		{
			get { return _gaugeSettings; }
			set { OnPropertyChanged(ref _gaugeSettings, value); }
		}

		public float CurrentValue
		{
			get { return _currentValue; }
			set { OnPropertyChanged(ref _currentValue, value); }
        }

		/// <summary>
		/// A new RangeSettings is created on every call, even when the limits are unchanged.
		/// </summary>
		public void Update(float minimum, float maximum, float extensionWidthFactor, int precision, float value)
		{
			var gaugeSettings = new RangeSettings(minimum, maximum, extensionWidthFactor, precision);

			GaugeSettings = gaugeSettings;

			CurrentValue = value;
		}
    }

    #endregion
}
