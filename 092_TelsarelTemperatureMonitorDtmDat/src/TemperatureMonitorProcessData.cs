/*
 * Carries the live process values of a temperature monitor, namely the measured input, the input
 * type and the wiring mode, plus a flag that the class raises whenever the input type or wiring
 * mode change. Setters go through OnPropertyChanged, and the constructor subscribes the class's
 * own handler to set ResetTrendCondition after such changes.
 */
using System.ComponentModel;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.TemperatureMonitor.Dtm.DataAccess.Properties;


namespace Telsarel.TemperatureMonitor.Dtm.DataAccess
{
    /// <summary>
    /// TemperatureMonitorProcessData
    /// </summary>
    public class TemperatureMonitorProcessData : CoreParameterData<TemperatureMonitorProcessData>
    {
        #region Private Fields

        private int _inputType;
        private float _inputValue;
        private bool _resetTrendCondition;
        private int _wiringMode;
        #endregion

        #region Public Constructor

        public TemperatureMonitorProcessData() : base(Resources.DataModel)
        {
            // The flag starts false; afterwards only the handler writes it, and only ever to true.
            this.ResetTrendCondition = false;
            PropertyChanged += this.ProcessDataProperty_PropertyChanged;
        }

        #endregion

        #region Public Properties
        [DataItem("g_input_value")]
        public float InputValue
        {
            get
            {
                return _inputValue;
            }
            set
            {
                OnPropertyChanged(ref _inputValue, value);
            }
        }

        /// <summary>
        /// Unlike the parameter classes, this setter does not adjust any alarm limit gap.
        /// </summary>
        [DataItem("eep_sensor_type")]
        public int InputType
        {
            get
            {
                return _inputType;
            }
            set
            {
               
                OnPropertyChanged(ref _inputType, value);
            }
        }

        [DataItem("eep_wiring_mode")]
        public int WiringMode
        {
            get
            {
                return _wiringMode;
            }
            set
            {
                OnPropertyChanged(ref _wiringMode, value);
            }
        }

        [DataItem("special:resetTrend")]
        public bool ResetTrendCondition
        {
            get
            {
                return _resetTrendCondition;
            }
            set
            {
                OnPropertyChanged(ref _resetTrendCondition, value);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs for every notification of this object; only InputType and WiringMode are acted on.
        /// </summary>
        private void ProcessDataProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "InputType":
                case "WiringMode":
                        // Marks the trend for reset because a changed input type or wiring mode is
                        // reported here.
                        this.ResetTrendCondition = true;
                    break;
            }
        }

        #endregion
    }
}
