/*
 * Maps one voltage monitor's parameters onto items of a data model loaded from the assembly
 * resources, keeps the upper and lower alarm limits apart, and keeps derived values in step. Each
 * property is tied to a data item key by its DataItem attribute and set through the base's
 * OnPropertyChanged. The instance listens to its own PropertyChanged event, so a new
 * SoftwareVersion rewrites SoftwareVersionStr and an OrderNumber change writes the item's default
 * value back. The limit checks in Validate write their messages straight onto the core properties'
 * Error rather than returning them, and a change of InputRange reruns both checks.
 */
using System.ComponentModel;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;

namespace VoltageMonitor.Dtm.DataAccess
{
    public class VoltageMonitorData : CoreParameterData<VoltageMonitorData>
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
        /// Smallest allowed gap between UpperLimit and LowerLimit, counted in the unit of the
        /// UpperLimit data item; with Lower 2 and Upper 2.5 the gap is 0.5, which falls short of 1,
        /// so Validate reports it.
        /// </summary>
        private float minDifferenceAlarmLimit = 1;
        private string _softwareVersionStr;
        #endregion // Attributes

        #region Constructor
        /// <summary>
        /// The data model text comes from the resources. The handler is attached only after the
        /// base constructor has run, so any change raised while the base is being built never
        /// reaches it.
        /// </summary>
        public VoltageMonitorData() : base(Properties.Resources.DataModel)
        {
            /// Register for parameter data changes.
            this.PropertyChanged += this.DeviceDataModel_PropertyChanged;

        }
        #endregion // Constructor

        #region Properties
        /// <summary>
        /// The DataItem key names the data model entry behind each property. Every setter passes
        /// its backing field by ref to the base's OnPropertyChanged, and the handler at the end
        /// relies on the PropertyChanged names matching these property names.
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
            // Only the two limits and InputRange get extra checks here. Every name still falls
            // through to the base, and the base's result is what gets returned; the messages set
            // below exist only on the Error of the core properties.
            switch (propertyName)
            {
                // Checks UpperLimit against LowerLimit. When LowerLimit already carries an error,
                // the pair is judged as a whole, so an error an earlier check left on LowerLimit
                // is cleared and any fault is reported on UpperLimit alone.
                case "UpperLimit":

                    if (this.CoreDataProperties["LowerLimit"].HasError)
                    {
                        // If either limit is flagged InternalValidationFailed, both errors stay as
                        // they are and the pair is not compared.
                        if (this.CoreDataProperties["LowerLimit"].InternalValidationFailed || this.CoreDataProperties["UpperLimit"].InternalValidationFailed)
                        {
                            break;
                        }
                        // Example: Upper 1 and Lower 2 give the order message, formatted with
                        // UpperLimit's label first and LowerLimit's label second.
                        if (this.UpperLimit < this.LowerLimit)
                        {
                            this.CoreDataProperties["LowerLimit"].Error = string.Empty;
                            this.CoreDataProperties["UpperLimit"].Error = string.Format(Properties.Resources.LowerGreaterThanUpperError, this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                        else if (this.UpperLimit - this.LowerLimit < minDifferenceAlarmLimit)
                        {
                            // Reached for Upper 5 and Lower 4.5, which pass the order test with a
                            // gap of 0.5, under 1. The first format argument is the limit, a space
                            // and the UpperLimit unit, followed by the two labels.
                            this.CoreDataProperties["LowerLimit"].Error = string.Empty;
                            this.CoreDataProperties["UpperLimit"].Error = string.Format(Properties.Resources.UpperAndLowerLimitDifferenceValidationMessage, (minDifferenceAlarmLimit + " " + this.CoreDataProperties["UpperLimit"].DataItem.Unit), this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                        else
                        {
                            // Upper 5 and Lower 2 leave a gap of 3, at least 1, so both errors are
                            // cleared.
                            this.CoreDataProperties["LowerLimit"].Error = string.Empty;
                            this.CoreDataProperties["UpperLimit"].Error = string.Empty;
                            break;
                        }
                    }
                    else
                    {
                        // With no error on LowerLimit, only UpperLimit is touched, and a valid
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
                // Works like the UpperLimit case with the roles swapped: the error lands on
                // LowerLimit and the order fault uses UpperLessThanLowerError. The difference
                // message keeps the same argument order as the UpperLimit case.
                case "LowerLimit":
                    // An error already on UpperLimit turns this into a pair check, which clears
                    // UpperLimit's message when the fault is reported on LowerLimit or when the
                    // pair is valid.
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
                        if (this.UpperLimit < this.LowerLimit)
                        {
                            this.CoreDataProperties["LowerLimit"].Error = string.Format(Properties.Resources.UpperLessThanLowerError, this.CoreDataProperties["LowerLimit"].DataItem.Label, this.CoreDataProperties["UpperLimit"].DataItem.Label);
                            break;
                        }
                        else if (this.UpperLimit - this.LowerLimit < minDifferenceAlarmLimit)
                        {
                            // Example: Lower 4.6 and Upper 5 give a gap of 0.4, below 1, so
                            // LowerLimit gets the difference message.
                            this.CoreDataProperties["LowerLimit"].Error = string.Format(Properties.Resources.UpperAndLowerLimitDifferenceValidationMessage, (minDifferenceAlarmLimit + " " + this.CoreDataProperties["UpperLimit"].DataItem.Unit), this.CoreDataProperties["UpperLimit"].DataItem.Label, this.CoreDataProperties["LowerLimit"].DataItem.Label);
                            break;
                        }
                    }
                    break;
                // A new InputRange reruns both limit checks only for their effect on the Error
                // values. Their return values are dropped, and the base result for InputRange is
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
            // Setting SoftwareVersionStr below raises its own change, which this switch has no
            // case for, so the handler does not loop.
            switch (e.PropertyName)
            {
                case "SoftwareVersion":
                    // Formatted with the invariant culture so that the data item's DisplayFormat
                    // gives the same text, such as a '.' decimal point, whatever the user's
                    // culture.
                    SoftwareVersionStr = string.Format(System.Globalization.CultureInfo.InvariantCulture, this.CoreDataProperties["SoftwareVersion"].DataItem.DisplayFormat, SoftwareVersion);
                    break;
                case "OrderNumber":
                    // Any change to OrderNumber writes the data item's DefaultValue into the core
                    // property's Value.
                    this.CoreDataProperties["OrderNumber"].Value = this.CoreDataProperties["OrderNumber"].DataItem.DefaultValue;
                    break;
            }
        }
        #endregion // Event listeners
    }
}
