/*
 * Holds one temperature monitor's configuration as bindable properties, each tagged with a
 * DataItem key, and checks the alarm limits against each other. Every setter passes its backing
 * field to OnPropertyChanged. The constructor subscribes DeviceDataModel_PropertyChanged so that
 * changes to SoftwareVersion and OrderNumber trigger derived updates. The InputType setter picks
 * the minimum gap between the two limits, and Validate reads that gap in its cross-field checks.
 * Validate re-runs both limit checks when AlarmType or InputType is validated, writes messages to
 * the Error of CoreDataProperties entries looked up by property name, and always finishes with
 * base.Validate.
 */
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.Core.DataAccess;
using System.Globalization;
using Telsarel.TemperatureMonitor.Dtm.DataAccess.Properties;
using System.ComponentModel;

namespace Telsarel.TemperatureMonitor.Dtm.DataAccess
{
    /// <summary>
    /// TemperatureMonitorData
    /// </summary>
    public class TemperatureMonitorData : CoreParameterData<TemperatureMonitorData>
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
        private string _softwareVersionStr;
        /// <summary>
        /// Smallest allowed gap between AlarmUpperLimit and AlarmLowerLimit while AlarmType is 2 or
        /// 3. It starts at 50 and is changed only in the InputType setter: 20 for input type 1, 50
        /// for input type 2, and left as it was for any other value.
        /// </summary>
        private float _minDifferenceAlarmLimit=50.0f;
        #endregion


        #region Public Constructor

        /// <summary>
        /// The base is built from Resources.DataModel, the model that the DataItem keys on the
        /// properties below refer to.
        /// </summary>
        public TemperatureMonitorData() : base(Resources.DataModel)
        {
            // The class listens to its own change notifications so that it can derive
            // SoftwareVersionStr and reset OrderNumber. The handler is never detached, so it stays
            // active for the object's whole life.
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
        /// Numeric firmware revision. A change notification for it makes the handler rebuild
        /// SoftwareVersionStr from this value.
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
                // The threshold is updated before OnPropertyChanged, so any validation or handler
                // reached from that call already sees the gap for the new input type. For example,
                // switching from 2 to 1 lowers the gap from 50 to 20, and limits of 100 and 70
                // (gap 30) then pass instead of fail.
                if (value ==1)
                {
                    _minDifferenceAlarmLimit = 20.0f;
                }
                else if(value ==2)
                {
                    _minDifferenceAlarmLimit = 50.0f;
                }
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
        /// Compared with AlarmLowerLimit in Validate only while AlarmType is 2 or 3.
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
        /// Compared with AlarmUpperLimit in Validate only while AlarmType is 2 or 3.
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
        /// Only the values 2 and 3 turn on the ordering and gap checks between the limits.
        /// Validating this property re-runs both limit checks.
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
        /// A change notification for this property makes the handler assign the DataItem's
        /// DefaultValue through CoreDataProperties.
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
        /// Display text that the handler derives from SoftwareVersion. It has its own DataItem, so
        /// setting it also goes through OnPropertyChanged.
        /// </summary>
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
        /// Adds cross-field checks for AlarmUpperLimit, AlarmLowerLimit, AlarmType and InputType;
        /// any other name goes straight to the base. Messages are written into the Error of the
        /// limit entries rather than returned. Every path, including an early break, ends in return
        /// base.Validate(propertyName).
        /// </summary>
        protected override string Validate(string propertyName)
        {
            switch (propertyName)
            {
                case "AlarmUpperLimit":
                    // With AlarmType 2 or 3 the upper limit must not be below the lower limit and
                    // must be at least _minDifferenceAlarmLimit above it. Example with input type
                    // 1 (gap 20): upper 100 and lower 90 give a gap of 10, which is below 20, so
                    // the upper limit gets the gap message. Upper 80 and lower 90 fail the order
                    // check first.
                    if (this.AlarmType == 2 || this.AlarmType == 3)
                    {
                        // If the lower limit already carries an error, that error may have come
                        // from this same cross-check. This branch therefore also settles the lower
                        // limit's state, so that at most one of the two limits is flagged.
                        if (this.CoreDataProperties["AlarmLowerLimit"].HasError)
                        {
                            // Do not proceed if there is an internal data validation error.
                            if (this.CoreDataProperties["AlarmLowerLimit"].InternalValidationFailed ||
                                this.CoreDataProperties["AlarmUpperLimit"].InternalValidationFailed)
                            {
                                // Errors raised by a limit's own internal validation are left as
                                // they are, so the cross-check never overwrites or clears them.
                                break;
                            }

                            // Check AlarmUpperLimit < AlarmLowerLimit.
                            if (this.AlarmLowerLimit > this.AlarmUpperLimit)
                            {
                                // The lower limit's error is cleared first, so the conflict is
                                // reported only on the limit being validated.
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
                                // The lower limit has no error here, so only the upper limit's
                                // Error is written. When both checks pass, nothing is written on
                                // this path and the result comes from base.Validate.
                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Format(Resources.AlarmUpperLimit_LT_AlarmLowerLimit_Validation,
                                    this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label, this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label);
                            }
                            else if ((this.AlarmUpperLimit - this.AlarmLowerLimit) < _minDifferenceAlarmLimit)
                            {
                                // The gap text is the threshold, a space and the upper limit's
                                // Unit. The float-to-string step uses the current culture; 20 and
                                // 50 carry no fractional part.
                                this.CoreDataProperties["AlarmUpperLimit"].Error = string.Format(Resources.UpperAndLowerLimitDifferenceValidationMessage, (this._minDifferenceAlarmLimit + " " + this.CoreDataProperties["AlarmUpperLimit"].DataItem.Unit), this.CoreDataProperties["AlarmUpperLimit"].DataItem.Label, this.CoreDataProperties["AlarmLowerLimit"].DataItem.Label);
                            }
                        }
                    }
                    else if (this.CoreDataProperties["AlarmUpperLimit"].HasError)
                    {
                        // Do not proceed if there is an internal data validation error.
                        if (this.CoreDataProperties["AlarmUpperLimit"].InternalValidationFailed)
                        {
                            // For any other alarm type the limits are not compared. A leftover
                            // error on this limit is cleared unless it came from internal
                            // validation.
                            break;
                        }

                        // Validation succeeded, reset error state.
                        this.CoreDataProperties["AlarmUpperLimit"].Error = string.Empty;
                    }
                    break;
                case "AlarmLowerLimit":
                    // Mirrors the upper-limit case with the roles swapped. The lower limit
                    // receives the messages, using the AlarmLowerLimit_GT_AlarmUpperLimit text
                    // when the order is wrong and the same gap message when the limits are too
                    // close.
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

                                // The gap message keeps the upper limit's Unit and the same label
                                // order as in the upper-limit case; only the entry that receives
                                // it differs.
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
                            break;
                        }

                        // Validation succeeded, reset error state.
                        this.CoreDataProperties["AlarmLowerLimit"].Error = string.Empty;
                    }
                    break;
                case "AlarmType":
                // A new alarm type or input type can make previously valid limits fail, or the
                // other way round, so both limits are revalidated. Their return values are
                // discarded because the results live in the Error fields. The method then returns
                // the base result for the original name.
                case "InputType":
                    // Dependent validations.
                    Validate("AlarmUpperLimit");
                    Validate("AlarmLowerLimit");
                    break;
            }
            // Runs for every property name after any cross-field work above.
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
            // Only SoftwareVersion and OrderNumber are handled; notifications for every other
            // property are ignored here.
            switch (e.PropertyName)
            {
                case "SoftwareVersion":
                    // Formats with the DataItem's DisplayFormat under InvariantCulture, so the
                    // decimal separator is a dot whatever the user's culture. Assigning
                    // SoftwareVersionStr raises its own notification, which this switch ignores.
                    SoftwareVersionStr = string.Format(CultureInfo.InvariantCulture, CoreDataProperties["SoftwareVersion"].DataItem.DisplayFormat, this.SoftwareVersion);
                    break;
                // Whatever was assigned to OrderNumber, the entry's Value is then set to the
                // DataItem's DefaultValue.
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
