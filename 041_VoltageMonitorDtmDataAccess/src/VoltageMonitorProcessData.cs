/*
 * Holds live process values tied to data model items: the input range, the measured input voltage,
 * the two limits and a trend reset flag. The flag starts false, and the instance's own change
 * handler sets it true whenever InputRange, LowerLimit or UpperLimit changes; nothing in this
 * class clears it again.
 */
using System.ComponentModel;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;

namespace VoltageMonitor.Dtm.DataAccess
{
    public class VoltageMonitorProcessData : CoreParameterData<VoltageMonitorProcessData>
    {
        #region Attributes
        private int _inputRange;
        private float _inputVoltage;
        private float _upperLimit;
        private float _lowerLimit;
        private bool _resetTrendCondition;
        #endregion // Attributes	

        #region Constructor
        public VoltageMonitorProcessData() : base(Properties.Resources.DataModel)
        {
           
            // The start value is set before the handler is attached, and the handler has no case
            // for this name anyway.
            this.ResetTrendCondition = false;
            this.PropertyChanged += this.ProcessDataProperty_PropertyChanged;
        }
        #endregion // Constructor

        #region Properties
        [DataItem("eep_work_range")]
        public int InputRange
        {
            get { return _inputRange; }
            set { this.OnPropertyChanged(ref _inputRange, value); }
        }

        [DataItem("s_input_rms")]
        public float InputVoltage
        {
            get { return _inputVoltage; }
            set { this.OnPropertyChanged(ref _inputVoltage, value); }
        }

        [DataItem("special:resetTrend")]
        public bool ResetTrendCondition
        {
            get { return _resetTrendCondition; }
            set { this.OnPropertyChanged(ref _resetTrendCondition, value); }
        }

        [DataItem("eep_range_max_adj")]
        public float UpperLimit
        {
            get { return _upperLimit; }
            set { this.OnPropertyChanged(ref _upperLimit, value); }
        }

        [DataItem("eep_range_min_adj")]
        public float LowerLimit
        {
            get { return _lowerLimit; }
            set { this.OnPropertyChanged(ref _lowerLimit, value); }
        }
        #endregion // Properties

        #region Event listeners
        private void ProcessDataProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Setting the flag when it is already true goes through OnPropertyChanged again,
                // but this switch ignores ResetTrendCondition, so the handler does not recurse.
                case "InputRange":
                case "LowerLimit":
                case "UpperLimit":
                    this.ResetTrendCondition = true;
                    break;
            }
        }
        #endregion // Event listeners
    }

}
