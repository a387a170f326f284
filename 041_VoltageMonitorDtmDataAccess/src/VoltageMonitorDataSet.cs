/*
 * Binds a voltage monitor's device parameters, its measured input voltage and a trend reset flag
 * to items of a data model loaded from resources, and adds checks that keep the two alarm limits
 * apart. Every property is tied to a data item key by its DataItem attribute and set through the
 * base's OnPropertyChanged. The instance handles its own PropertyChanged event: changing the input
 * range or either limit raises the reset flag, a new SoftwareVersion rewrites SoftwareVersionStr,
 * and an OrderNumber change writes the item's default back. Validate records limit faults directly
 * on the core properties' Error, and an InputRange change reruns both limit checks.
 */
using System.ComponentModel;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;

namespace VoltageMonitor.Dtm.DataAccess
{
    public class VoltageMonitorDataSet : CoreParameterData<VoltageMonitorDataSet>
    {
        #region Attributes
        private int _deviceAddress;
        private int _deviceId;
        private int _inputRange;
        private float _lowerLimit;
        private int _outputSignalType;
        private float _softwareVersion;
        private float _upperLimit;
        private string _orderNumber;
        /// <summary>
        /// Minimum gap between UpperLimit and LowerLimit, in the unit of the UpperLimit data item;
        /// Lower 3 with Upper 3.8 leaves 0.8, which is less than 1 and so is reported.
        /// </summary>
        private float minDifferenceAlarmLimit = 1;
        private float _inputVoltage;
        /// <summary>
        /// Backing field for the special:resetTrend item. It is set false in the constructor and
        /// true by the handler, and nothing in this class sets it false again.
        /// </summary>
        private bool _resetTrendCondition;
        private string _softwareVersionStr;
        #endregion // Attributes

        #region Constructor
        /// <summary>
        /// The flag is given its start value before the handler is attached, so that first
        /// assignment runs without the handler listening.
        /// </summary>
        public VoltageMonitorDataSet() : base(Properties.Resources.DataModel)
        {
              this.ResetTrendCondition = false;
            /// Register for parameter data changes.
            
                this.PropertyChanged += this.DeviceDataModel_PropertyChanged;
            
        }
        #endregion // Constructor

        #region Properties
        /// <summary>
        /// The DataItem key names the data model entry behind each property. Every setter passes
        /// its backing field by ref to the base's OnPropertyChanged, and the handler relies on the
        /// PropertyChanged names matching these property names.
        /// </summary>
        [DataItem("gc_device_id")]
        public int DeviceId
        {
            get { return _deviceId; }
            set { this.OnPropertyChanged(ref _deviceId, value); }
        }

        [DataItem("gc_device_addr")]
        public int DeviceAddress
        {
            get { return _deviceAddress; }
            set { this.OnPropertyChanged(ref _deviceAddress, value); }
        }

        [DataItem("gc_fmwr_rev")]
        public float SoftwareVersion
        {
            get { return _softwareVersion; }
            set { this.OnPropertyChanged(ref _softwareVersion, value); }
        }

        [DataItem("eep_work_range")]
        public int InputRange
        {
            get { return _inputRange; }
            set { this.OnPropertyChanged(ref _inputRange, value); }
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

        [DataItem("eep_output_020")]
        public int OutputSignalType
        {
            get { return _outputSignalType; }
            set { this.OnPropertyChanged(ref _outputSignalType, value); }
        }

        [DataItem("gc_device_ordernumber")]
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { this.OnPropertyChanged(ref _orderNumber, value); }
        }

        [DataItem("s_input_rms")]
        public float InputVoltage
        {
            get { return _inputVoltage; }
            set { this.OnPropertyChanged(ref _inputVoltage, value); }
        }

        /// <summary>
        /// Unlike the other keys, this one uses a special: prefix instead of a device parameter
        /// name.
        /// </summary>
        [DataItem("special:resetTrend")]
        public bool ResetTrendCondition
        {
            get { return _resetTrendCondition; }
            set { this.OnPropertyChanged(ref _resetTrendCondition, value); }
        }

        [DataItem("gc_fmwr_rev_string")]
        public string SoftwareVersionStr
        {
            get { return _softwareVersionStr; }
            set { this.OnPropertyChanged(ref _softwareVersionStr, value); }
        }
        #endregion // Properties

        #region Protected Methods (Validate)
        /// <summary>
        /// This method can be used to do additional validations outside the DVE. 
        /// This method will be called for each parameter property of this adapter. 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>Error text or null if there is not additional validation error</returns>
        protected override string Validate(string propertyName)
        {
            // Only the limits and InputRange get extra checks. Every name still falls through to
            // the base, whose result is the return value, while the messages below live only on
            // the Error of the core properties.
            switch (propertyName)
            {
                // Compares UpperLimit with LowerLimit. An existing error on LowerLimit makes this
                // a check of the pair, so that error is cleared and any fault is reported on
                // UpperLimit alone.
                case "UpperLimit":
                    
                    if (this.CoreDataProperties["LowerLimit"].HasError)
                    {
                        // If either limit is flagged InternalValidationFailed, the current errors
                        // are kept and no comparison is made.
                        if (this.CoreDataProperties["LowerLimit"].InternalValidationFailed || this.CoreDataProperties["UpperLimit"].InternalValidationFailed)
                        {
                            break;
                        }
                        // Example: Upper 2 and Lower 6 give the order message, with UpperLimit's
                        // label first and LowerLimit's label second.
                        if (this.UpperLimit < this.LowerLimit)
                        {
                            this.CoreDataProperties["LowerLimit"].Error = string.Empty;
                            this.CoreDataProperties["UpperLimit"].Error = string.Format(Properties.Resources.LowerGreaterThanUpperError, this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                        else if (this.UpperLimit - this.LowerLimit < minDifferenceAlarmLimit)
                        {
                            // Reached for Upper 6 and Lower 5.5, which are correctly ordered but
                            // only 0.5 apart. The message is given the limit, a space and the
                            // UpperLimit unit, then the two labels.
                            this.CoreDataProperties["LowerLimit"].Error = string.Empty;
                            this.CoreDataProperties["UpperLimit"].Error = string.Format(Properties.Resources.UpperAndLowerLimitDifferenceValidationMessage, (minDifferenceAlarmLimit + " " + this.CoreDataProperties["UpperLimit"].DataItem.Unit), this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                        else
                        {
                            // Upper 10 and Lower 2 are 8 apart, so both limits are left without
                            // error.
                            this.CoreDataProperties["LowerLimit"].Error = string.Empty;
                            this.CoreDataProperties["UpperLimit"].Error = string.Empty;
                            break;
                        }
                    }
                    else
                    {
                        // With no error on LowerLimit, only UpperLimit's Error is set, and a valid
                        // pair writes nothing in this branch.
                        if (this.UpperLimit < this.LowerLimit)
                        {
                            this.CoreDataProperties["UpperLimit"].Error = string.Format(Properties.Resources.LowerGreaterThanUpperError, this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                        else if (this.UpperLimit - this.LowerLimit < minDifferenceAlarmLimit)
                        {
                            this.CoreDataProperties["UpperLimit"].Error = string.Format(Properties.Resources.UpperAndLowerLimitDifferenceValidationMessage, (minDifferenceAlarmLimit + " " + this.CoreDataProperties["UpperLimit"].DataItem.Unit), this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                    }
                    break;
                // Works like the UpperLimit case with the roles swapped: faults are put on
                // LowerLimit, and the order fault uses UpperLessThanLowerError with LowerLimit's
                // label first.
                case "LowerLimit":
                    // An existing UpperLimit error turns this into a pair check that clears
                    // UpperLimit's message whenever a fault goes to LowerLimit or the pair is
                    // valid.
                    if (this.CoreDataProperties["UpperLimit"].HasError)
                    {
                        if (this.CoreDataProperties["UpperLimit"].InternalValidationFailed || this.CoreDataProperties["LowerLimit"].InternalValidationFailed)
                        {
                            break;
                        }
                        if (this.UpperLimit < this.LowerLimit)
                        {
                            this.CoreDataProperties["UpperLimit"].Error = string.Empty;
                            this.CoreDataProperties["LowerLimit"].Error = string.Format(Properties.Resources.UpperLessThanLowerError, this.CoreDataProperties["LowerLimit"].DataItem.Label, this.CoreDataProperties["UpperLimit"].DataItem.Label);
                            break;
                        }
                        else if (this.UpperLimit - this.LowerLimit < minDifferenceAlarmLimit)
                        {
                            this.CoreDataProperties["UpperLimit"].Error = string.Empty;
                            // The difference message gets its arguments in the same order as in
                            // the UpperLimit case: the limit with the UpperLimit unit, then the
                            // UpperLimit label, then the LowerLimit label.
                            this.CoreDataProperties["LowerLimit"].Error = string.Format(Properties.Resources.UpperAndLowerLimitDifferenceValidationMessage, (minDifferenceAlarmLimit + " " + this.CoreDataProperties["UpperLimit"].DataItem.Unit), this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                        else
                        {
                            this.CoreDataProperties["LowerLimit"].Error = string.Empty;
                            this.CoreDataProperties["UpperLimit"].Error = string.Empty;
                            break;
                        }
                    }
                    else
                    {
                        // With no error on UpperLimit, only LowerLimit's Error is set; for
                        // example, Lower 4.7 and Upper 5 give the difference message.
                        if (this.UpperLimit < this.LowerLimit)
                        {
                            this.CoreDataProperties["LowerLimit"].Error = string.Format(Properties.Resources.UpperLessThanLowerError, this.CoreDataProperties["LowerLimit"].DataItem.Label, this.CoreDataProperties["UpperLimit"].DataItem.Label);
                            break;
                        }
                        else if (this.UpperLimit - this.LowerLimit < minDifferenceAlarmLimit)
                        {
                            this.CoreDataProperties["LowerLimit"].Error = string.Format(Properties.Resources.UpperAndLowerLimitDifferenceValidationMessage, (minDifferenceAlarmLimit + " " + this.CoreDataProperties["UpperLimit"].DataItem.Unit), this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                    }
                    break;
                // A new input range reruns both limit checks only for their side effects on Error.
                // Their returned strings are discarded, and the base result for InputRange is
                // returned.
                case "InputRange":
                    this.Validate("UpperLimit");
                    this.Validate("LowerLimit");
                    break;
            }
            return base.Validate(propertyName);
        }
        #endregion // Protected Methods (Validate)

        #region Event listeners
        /// <summary>
        /// Is used to get notified if some parameters have been changed. 
        /// </summary>
        /// <param name="sender">data model</param>
        /// <param name="e">changed parameter</param>
        private void DeviceDataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Setting ResetTrendCondition or SoftwareVersionStr here raises further changes, and
            // this switch has no case for either name, so the handler does not recurse.
            switch (e.PropertyName)
            {
                // A change to any of these three properties sets the trend reset flag, and it
                // stays set because nothing here clears it.
                case "InputRange":
                case "LowerLimit":
                case "UpperLimit":
                    this.ResetTrendCondition = true;
                    break;
                case "SoftwareVersion":
                    // The invariant culture makes the data item's DisplayFormat give the same
                    // text, such as a '.' decimal point, on every user culture.
                    SoftwareVersionStr = string.Format(System.Globalization.CultureInfo.InvariantCulture, this.CoreDataProperties["SoftwareVersion"].DataItem.DisplayFormat, SoftwareVersion);
                    break;
                case "OrderNumber":
                    // Any change to OrderNumber puts the data item's DefaultValue back into the
                    // core property's Value.
                    this.CoreDataProperties["OrderNumber"].Value = this.CoreDataProperties["OrderNumber"].DataItem.DefaultValue;
                    break;
            }
        }
        #endregion // Event listeners
    }

}
