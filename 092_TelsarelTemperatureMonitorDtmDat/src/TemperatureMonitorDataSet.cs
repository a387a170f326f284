/*
 * Holds the full parameter set of a temperature monitor together with the live InputValue and a
 * flag that asks for a trend reset, all as bindable properties tagged with DataItem keys. Setters
 * go through OnPropertyChanged. The class's own handler reacts to those notifications: it raises
 * ResetTrendCondition when InputType or WiringMode change, derives SoftwareVersionStr from
 * SoftwareVersion, and sets OrderNumber back to its default. The InputType setter chooses the
 * minimum gap between the alarm limits, and Validate uses that gap to compare the two limits.
 * Validate re-checks both limits whenever AlarmType or InputType is validated and always ends in
 * base.Validate.
 */
using System.ComponentModel;
using Telsarel.Core.DataAccess;
using Telsarel.TemperatureMonitor.Dtm.DataAccess.Properties;
using System.Globalization;
using Telsarel.Core.DataAccess.Attributes;

namespace Telsarel.TemperatureMonitor.Dtm.DataAccess
{
    /// <summary>
    /// TemperatureMonitorDataSet
    /// </summary>
    public class TemperatureMonitorDataSet : CoreParameterData<TemperatureMonitorDataSet>
    {
        #region Private Fields

        private float _alarmLowerLimit;
        private int _alarmOffDelay;
        private int _alarmOnDelay;
        private int _alarmType;
        private float _alarmUpperLimit;
        private int _deviceAddress;
        private int _deviceId;
        private float _hysteresis;
        private int _inputType;
        private int _powerUpDelay;
        private int _relayMode;
        private float _softwareVersion;
        private int _wiringMode;
        private string _orderNumber;
        /// <summary>
        /// Backing value for the measured input, exposed through the g_input_value DataItem.
        /// </summary>
        private float _inputValue;
        /// <summary>
        /// Starts false in the constructor and is set to true by the handler after InputType or
        /// WiringMode change. Within this class nothing sets it back to false.
        /// </summary>
        private bool _resetTrendCondition;
        private string _softwareVersionStr;
        /// <summary>
        /// Minimum gap between the upper and lower alarm limit used by Validate. It starts at 50;
        /// the InputType setter sets 20 for type 1 and 50 for type 2, and any other type keeps the
        /// current gap.
        /// </summary>
        private float _minDifferenceAlarmLimit = 50.0f;
        #endregion

        #region Public Constructor

        /// <summary>
        /// The base is created from Resources.DataModel, the model that the DataItem keys on the
        /// properties refer to.
        /// </summary>
        public TemperatureMonitorDataSet() : base(Resources.DataModel)
        {
            // Initialises the trend flag through its setter; the handler does not react to this
            // property, so the subscription order below does not affect this assignment.
            this.ResetTrendCondition = false;
            // The class listens to its own notifications for the rest of its life, which drives
            // the trend reset flag, the version string and the order number default.
            PropertyChanged += this.DeviceDataModel_PropertyChanged;
        }

        #endregion

        #region Public Properties
        [DataItem("gc_device_id")]
        public int DeviceId
        {
            get
            {
                return _deviceId;
            }
            set
            {
                OnPropertyChanged(ref _deviceId, value);
            }
        }

        [DataItem("gc_device_addr")]
        public int DeviceAddress
        {
            get
            {
                return _deviceAddress;
            }
            set
            {
                OnPropertyChanged(ref _deviceAddress, value);
            }
        }

        /// <summary>
        /// Source for SoftwareVersionStr, which the handler rebuilds after every notification for
        /// this property.
        /// </summary>
        [DataItem("gc_fmwr_rev")]
        public float SoftwareVersion
        {
            get
            {
                return _softwareVersion;
            }
            set
            {
                OnPropertyChanged(ref _softwareVersion, value);
            }
        }

        [DataItem("eep_sensor_type")]
        public int InputType
        {
            get
            {
                return _inputType;
            }
            set
            {
                // The gap is set before OnPropertyChanged, so anything triggered by the
                // notification, including a revalidation of the limits, uses the gap for the new
                // type. Example: with limits of 100 and 75, type 2 needs 50 and fails, while type
                // 1 needs 20 and passes.
                if (value == 1)
                {
                    _minDifferenceAlarmLimit = 20.0f;
                }
                else if (value == 2)
                {
                    _minDifferenceAlarmLimit = 50.0f;
                }
            
                // Besides updating the value, this notification makes the handler set
                // ResetTrendCondition to true.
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
                // This notification makes the handler set ResetTrendCondition to true.
                OnPropertyChanged(ref _wiringMode, value);
                
            }
        }

        [DataItem("eep_pwr_dly")]
        public int PowerUpDelay
        {
            get
            {
                return _powerUpDelay;
            }
            set
            {
                OnPropertyChanged(ref _powerUpDelay, value);
            }
        }

        [DataItem("eep_hyst")]
        public float Hysteresis
        {
            get
            {
                return _hysteresis;
            }
            set
            {
                OnPropertyChanged(ref _hysteresis, value);
            }
        }

        /// <summary>
        /// Checked against AlarmLowerLimit in Validate only while AlarmType is 2 or 3.
        /// </summary>
        [DataItem("eep_ulv")]
        public float AlarmUpperLimit
        {
            get
            {
                return _alarmUpperLimit;
            }
            set
            {
                OnPropertyChanged(ref _alarmUpperLimit, value);
            }
        }

        /// <summary>
        /// Checked against AlarmUpperLimit in Validate only while AlarmType is 2 or 3.
        /// </summary>
        [DataItem("eep_llv")]
        public float AlarmLowerLimit
        {
            get
            {
                return _alarmLowerLimit;
            }
            set
            {
                OnPropertyChanged(ref _alarmLowerLimit, value);
            }
        }

        [DataItem("eep_rly_mode")]
        public int RelayMode
        {
            get
            {
                return _relayMode;
            }
            set
            {
                OnPropertyChanged(ref _relayMode, value);
            }
        }

        [DataItem("eep_on_dly")]
        public int AlarmOnDelay
        {
            get
            {
                return _alarmOnDelay;
            }
            set
            {
                OnPropertyChanged(ref _alarmOnDelay, value);
            }
        }

        [DataItem("eep_off_dly")]
        public int AlarmOffDelay
        {
            get
            {
                return _alarmOffDelay;
            }
            set
            {
                OnPropertyChanged(ref _alarmOffDelay, value);
            }
        }

        /// <summary>
        /// The limits are compared only for alarm types 2 and 3. Validating this property
        /// revalidates both limits.
        /// </summary>
        [DataItem("eep_func")]
        public int AlarmType
        {
            get
            {
                return _alarmType;
            }
            set
            {
                OnPropertyChanged(ref _alarmType, value);
            }
        }

        /// <summary>
        /// After a change notification for this property, the handler assigns the DataItem's
        /// DefaultValue to its entry.
        /// </summary>
        [DataItem("gc_device_ordernumber")]
        public string OrderNumber
        {
            get
            {
                return _orderNumber;
            }
            set
            {
                OnPropertyChanged(ref _orderNumber, value);
            }
        }

        /// <summary>
        /// Measured value for the g_input_value item. The handler does not react to it.
        /// </summary>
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
        /// Tagged with a special key rather than a device item. The handler sets it to true after a
        /// change to InputType or WiringMode.
        /// </summary>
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


        [DataItem("gc_fmwr_rev_string")]
        public string SoftwareVersionStr
        {
            get
            {
                return _softwareVersionStr;
            }
            set
            {
                OnPropertyChanged(ref _softwareVersionStr, value);
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Writes cross-field messages into the Error of the two limit entries and returns
        /// base.Validate(propertyName) on every path, including an early break. Names other than
        /// the two limits, AlarmType and InputType skip the switch entirely.
        /// </summary>
        protected override string Validate(string propertyName)
        {
           
            switch (propertyName)
            {
                case "AlarmUpperLimit":
                    // With AlarmType 2 or 3 the limits must be ordered and at least
                    // _minDifferenceAlarmLimit apart. Example with a gap of 50: upper 120 and
                    // lower 80 differ by 40, so the upper limit gets the gap message. Upper 60 and
                    // lower 80 fail the order check before the gap is looked at.
                    if (this.AlarmType == 2 || this.AlarmType == 3)
                    {
                        // If the other limit is already flagged, that flag may stem from this
                        // cross-check, so this branch either clears it or moves the message onto
                        // the limit being validated.
                        if (this.CoreDataProperties["AlarmLowerLimit"].HasError)
                        {
                            // Do not proceed if there is an internal data validation error.
                            if (this.CoreDataProperties["AlarmLowerLimit"].InternalValidationFailed ||
                                this.CoreDataProperties["AlarmUpperLimit"].InternalValidationFailed)
                            {
                                // A limit whose own internal validation failed keeps its error;
                                // the cross-check does not touch either entry in that case.
                                break;
                            }

                            // Check AlarmUpperLimit < AlarmLowerLimit.
                            if (this.AlarmLowerLimit > this.AlarmUpperLimit)
                            {
                                // Clearing the other limit first means only the limit being
                                // validated carries the order message.
                                this.CoreDataProperties["AlarmLowerLimit"].Error = string.Empty;

                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Format(Resources.AlarmUpperLimit_LT_AlarmLowerLimit_Validation,
                                    this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label, this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label);
                            }
                            else if ((this.AlarmUpperLimit - this.AlarmLowerLimit) < _minDifferenceAlarmLimit)
                            {
                                this.CoreDataProperties["AlarmLowerLimit"].Error = string.Empty;

                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Format(Resources.UpperAndLowerLimitDifferenceValidationMessage, (this._minDifferenceAlarmLimit + " " + this.CoreDataProperties["AlarmUpperLimit"].DataItem.Unit), this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label, this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label);
                            }
                            else
                            {
                                // Validation succeeded, reset error state.
                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Empty;
                                this.CoreDataProperties["AlarmLowerLimit"].Error = string.Empty;
                            }
                        }
                        else
                        {
                            // Check AlarmUpperLimit < AlarmLowerLimit.
                            if (this.AlarmLowerLimit > this.AlarmUpperLimit)
                            {
                                // The lower limit has no error, so only the upper limit's Error is
                                // written here. When both checks pass, this path writes nothing.
                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Format(Resources.AlarmUpperLimit_LT_AlarmLowerLimit_Validation,
                                    this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label, this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label);
                            }
                            else if ((this.AlarmUpperLimit - this.AlarmLowerLimit) < _minDifferenceAlarmLimit)
                            {
                                // The threshold is joined to the Unit with a current-culture
                                // float-to-string conversion, then passed as the first format
                                // argument followed by both labels.
                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Format(Resources.UpperAndLowerLimitDifferenceValidationMessage, (this._minDifferenceAlarmLimit + " "  + this.CoreDataProperties["AlarmUpperLimit"].DataItem.Unit), this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label, this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label);
                            }
                        }
                    }
                    else if (this.CoreDataProperties["AlarmUpperLimit"].HasError)
                    {
                        // Do not proceed if there is an internal data validation error.
                        if (this.CoreDataProperties["AlarmUpperLimit"].InternalValidationFailed)
                        {
                            // For other alarm types the limits are independent, so a remaining
                            // error on the upper limit is cleared unless internal validation set
                            // it.
                            break;
                        }

                        // Validation succeeded, reset error state.
                        this.CoreDataProperties["AlarmUpperLimit"].Error = string.Empty;
                    }
                    break;
                case "AlarmLowerLimit":
                    // Same logic as the upper-limit case with the roles swapped: messages go to
                    // the lower limit, with the AlarmLowerLimit_GT_AlarmUpperLimit text for a
                    // wrong order.
                    if (this.AlarmType == 2 || this.AlarmType == 3)
                    {
                        if (this.CoreDataProperties["AlarmUpperLimit"].HasError)
                        {
                            // Do not proceed if there is an internal data validation error.
                            if (this.CoreDataProperties["AlarmUpperLimit"].InternalValidationFailed ||
                                this.CoreDataProperties["AlarmLowerLimit"].InternalValidationFailed)
                            {
                                break;
                            }

                            // Check AlarmLowerLimit > AlarmUpperLimit.
                            if (this.AlarmLowerLimit > this.AlarmUpperLimit)
                            {
                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Empty;

                                this.CoreDataProperties["AlarmLowerLimit"].Error = string.Format(Resources.AlarmLowerLimit_GT_AlarmUpperLimit_Validation,
                                    this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label, this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label);
                            }
                            else if ((this.AlarmUpperLimit - this.AlarmLowerLimit) < _minDifferenceAlarmLimit)
                            {
                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Empty;

                                // The gap message still uses the upper limit's Unit, and its
                                // labels are passed upper first, then lower.
                                this.CoreDataProperties["AlarmLowerLimit"].Error = string.Format(Resources.UpperAndLowerLimitDifferenceValidationMessage, (this._minDifferenceAlarmLimit + " " + this.CoreDataProperties["AlarmUpperLimit"].DataItem.Unit), this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label, this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label);
                            }
                            else
                            {
                                // Validation succeeded, reset error state.
                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Empty;
                                this.CoreDataProperties["AlarmLowerLimit"].Error = string.Empty;
                            }
                            
                        }
                        else
                        {
                            // Check AlarmLowerLimit > AlarmUpperLimit.
                            if (this.AlarmLowerLimit > this.AlarmUpperLimit)
                            {
                                this.CoreDataProperties["AlarmLowerLimit"].Error = string.Format(Resources.AlarmLowerLimit_GT_AlarmUpperLimit_Validation,
                                    this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label, this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label);
                            }
                            else if ((this.AlarmUpperLimit - this.AlarmLowerLimit) < _minDifferenceAlarmLimit)
                            {
                                this.CoreDataProperties["AlarmLowerLimit"].Error = string.Format(Resources.UpperAndLowerLimitDifferenceValidationMessage, (this._minDifferenceAlarmLimit + " " + this.CoreDataProperties["AlarmUpperLimit"].DataItem.Unit), this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label, this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label);
                            }
                        }
                    }
                    else if (this.CoreDataProperties["AlarmLowerLimit"].HasError)
                    {
                        // Do not proceed if there is an internal data validation error.
                        if (this.CoreDataProperties["AlarmLowerLimit"].InternalValidationFailed)
                        {
                            // For other alarm types a lingering error on the lower limit is
                            // cleared unless internal validation produced it.
                            break;
                        }

                        // Validation succeeded, reset error state.
                        this.CoreDataProperties["AlarmLowerLimit"].Error = string.Empty;
                    }
                    break;
                case "AlarmType":
                // Alarm type and input type change whether and how the limits are compared, so
                // both limits are rechecked. The recursive results are discarded because the
                // outcome is stored in the Error fields.
                case "InputType":
                    // Dependent validations.
                    Validate("AlarmUpperLimit");
                    Validate("AlarmLowerLimit");
                    break;
            }
            // Always reached, so base validation runs for every property name after the
            // cross-field work.
            return base.Validate(propertyName);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handler for the PropertyChanged event of the DeviceDataModel.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DeviceDataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to InputType, WiringMode, SoftwareVersion and OrderNumber; all other
            // notifications, including those for ResetTrendCondition itself, fall through.
            switch (e.PropertyName)
            {
                case "InputType":
                case "WiringMode":
                    // A new input type or wiring mode is flagged here; the flag is only ever
                    // raised in this handler and never lowered.
                    this.ResetTrendCondition = true;
                    break;
                case "SoftwareVersion":
                    // DisplayFormat is applied under InvariantCulture, so the version text uses a
                    // dot as decimal separator in every culture. The resulting SoftwareVersionStr
                    // notification is ignored by this switch.
                    SoftwareVersionStr = string.Format(CultureInfo.InvariantCulture, CoreDataProperties["SoftwareVersion"].DataItem.DisplayFormat, this.SoftwareVersion);
                    break;
                // Any value set for OrderNumber is followed by writing the DataItem's DefaultValue
                // into its entry.
                case "OrderNumber":
                    // The order number always takes the default value
                    // of its DataItem.
                    CoreDataProperties["OrderNumber"].Value = CoreDataProperties["OrderNumber"].DataItem.DefaultValue;
                    break;
            }
        }

        #endregion
    }
}
