/*
 * View model for a low/high limit pair that stores each limit in its own TextControlViewModel and
 * keeps the two a minimum distance apart. Values pass through the LowLimit and HighLimit
 * properties, which multiply by ScalingFactor on the way in and divide by it on the way out, so
 * the sub view models hold scaled text. Each write runs checkHighAgainstLow before storing the
 * value. The result is stored as SemanticError on both sub models, where Valid reads it.
 */
namespace ACT20MParameterInput.LimitsInputControl
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Collections.Generic;

    public class RangeControlViewModel : ControlViewModel
    {
        private string _unit;

        private readonly TextControlViewModel _lowLimitViewModel = new TextControlViewModel();
        private readonly TextControlViewModel _highLimitViewModel = new TextControlViewModel();

        /// <summary>
        /// Defaults: limits at least 0.1 apart, no scaling, and two decimals for the
        /// Apply...FromDouble methods.
        /// </summary>
        private double _minDifference = 0.1;
        private double _factor = 1;
        private int _decimals = 2;

        /// <summary>
        /// {0} receives the minimum difference in scaled units and {1} the Unit;
        /// SetSemanticErrorFormat replaces this text.
        /// </summary>
        private string _errMsgFormat = "High value must be at least {0} {1} higher than low value.";

        public RangeControlViewModel()
        {
            // Listens to its own PropertyChanged so that a later Parent assignment can register
            // the two sub view models.
            PropertyChanged += AddSubModelsToParent;
        }

        public double MinDifference
        {
            get { return _minDifference; }
            set { SetProperty(ref _minDifference, value, PropertyNames.MinDifference); }
        }

        public TextControlViewModel LowLimitViewModel
        {
            get { return _lowLimitViewModel; }
        }

        public TextControlViewModel HighLimitViewModel
        {
            get { return _highLimitViewModel; }
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                SetProperty(ref _unit, value, PropertyNames.Unit);
                _lowLimitViewModel.Unit = _unit;
                _highLimitViewModel.Unit = _unit;
            }
        }

        public double ScalingFactor
        {
            get { return _factor; }
            set { SetProperty(ref _factor, value, PropertyNames.ScalingFactor); }
        }



        public bool Valid
        {
            get
            {
                // Both limits must pass their own validation and carry an empty range error.
                return LowLimitViewModel.Valid && HighLimitViewModel.Valid
                    && LowLimitViewModel.SemanticError == string.Empty
                    && HighLimitViewModel.SemanticError == string.Empty;
            }
        }

        public bool UseScale
        {
            get { return _factor != 1.0; }
        }

        public void updateTags()
        {
            if (Tag != null)
            {
                // The sub tags end in .Low and .High, the suffixes that
                // RangeControlViewModelMapper.MapControlData and RangeControlUi use to route a
                // value to one limit.
                LowLimitViewModel.Tag = Tag.ToString() + ".Low";
                HighLimitViewModel.Tag = Tag.ToString() + ".High";
            }
        }


        public string LowLimit
        {
            get
            {
                // Divides the stored scaled text by the factor; with factor 2, a stored 3 reads
                // back as 1.5.
                return unscaleValue(_lowLimitViewModel.Value);
            }
            set
            {
                // Scales first and passes the new text to the check explicitly, because the sub
                // view model still holds the old value here; with factor 2, the input 1.5 is
                // stored as 3.
                value = scaleValue(value);
                checkHighAgainstLow(value, HighLimitViewModel.Value);
                LowLimitViewModel.ApplyValueFromString(value);
                InvokePropertyChanged(PropertyNames.LowLimit);
            }
        }

        public string HighLimit
        {
            get
            {
                return unscaleValue(_highLimitViewModel.Value);
            }
            set
            {
                value = scaleValue(value);
                // Mirrors the low setter: the new high text is checked against the stored low text
                // before it is applied.
                checkHighAgainstLow(LowLimitViewModel.Value, value);
                HighLimitViewModel.ApplyValueFromString(value);
                InvokePropertyChanged(PropertyNames.HighLimit);
            }
        }

        public void ApplyLowLimitFromString(string newValue)
        {
            LowLimit = newValue;
        }

        public void ApplyHighLimitFromString(string newValue)
        {
            HighLimit = newValue;
        }

        public void ApplyLowLimitFromDouble(double newValue)
        {
            // Rounds with Math.Round to Decimals places, so 12.3456 with 2 decimals becomes 12.35.
            // The result is formatted with the invariant culture so that scaleValue receives a dot
            // separator.
            newValue = roundDown(newValue);
            LowLimit = newValue.ToString(CultureInfo.InvariantCulture);
        }

        private double roundDown(double newValue)
        {
            return Math.Round(newValue, _decimals);
        }

        public void ApplyHighLimitFromDouble(double newValue)
        {
            newValue = roundDown(newValue);
            HighLimit = newValue.ToString(CultureInfo.InvariantCulture);
        }

        public int Decimals
        {
            get { return _decimals; }
            set {
                SetProperty(ref _decimals, value, PropertyNames.Decimals);
            }
        }

        public double getLowLimitAsDouble()
        {
            // Returns -1 when the low text cannot be parsed.
            return ToDouble(LowLimit, -1);
        }


        public double getHighLimitAsDouble()
        {
            return ToDouble(HighLimit, -1);
        }

        public void SetDoubleValidatorLimits(double min, double max)
        {
            // The limits are given in display units and multiplied by the factor, because the sub
            // models validate scaled text. ScalingFactor must therefore be set first, since later
            // factor changes leave this validator as it is. One validator instance serves both
            // limits.
            var newValidator = new ValidatorNumericRangeDouble(min * _factor, max * _factor);
            LowLimitViewModel.Validator = newValidator;
            HighLimitViewModel.Validator = newValidator;
        }

        public void SetSemanticErrorFormat(string formatStr)
        {
            _errMsgFormat = formatStr;
        }

        private void checkHighAgainstLow()
        {
            checkHighAgainstLow(LowLimitViewModel.Value, HighLimitViewModel.Value);
        }

        private void checkHighAgainstLow(string strLow, string strHigh)
        {
            var semanticError = string.Empty;

            // When either limit has no validator, or either text fails validation, no distance is
            // checked and the error is cleared.
            if (LowLimitViewModel.Validator != null &&
                HighLimitViewModel.Validator != null)
            {
                //If both are semantically valid, only then use them to calulate:
                if (LowLimitViewModel.Validator.IsValid(strLow)
                    && HighLimitViewModel.Validator.IsValid(strHigh))
                {
                    var minDif = MinDifference * _factor;
                    // delta is a tolerance of one thousandth of the required gap for
                    // floating-point error. An unparsable high reads as 0, and an unparsable low
                    // reads as equal to high.
                    var delta = minDif / 1000.0;

                    var high = RangeControlViewModel.ToDouble(strHigh, 0);
                    var low = RangeControlViewModel.ToDouble(strLow, high);

                    // With MinDifference 0.1 and factor 1: low 20 and high 20.1 give 0.1001, so no
                    // error; high 20.05 gives 0.0501, which sets the error.
                    if (high - low + delta < minDif)
                    {
                        semanticError = String.Format(_errMsgFormat, minDif, Unit);
                    }
                }
            }

            HighLimitViewModel.SemanticError = semanticError;
            LowLimitViewModel.SemanticError = semanticError;
        }

        private string scaleValue(string value)
        {
            return scaleValue(value, _factor);
        }

        private string unscaleValue(string value)
        {
            // Factor 1 needs no conversion, and factor 0 is skipped so nothing is divided by zero.
            if (UseScale && _factor != 0)
            {
                return scaleValue(value, 1 / _factor);
            }
            return value;
        }

        private string scaleValue(string value, double multiplier)
        {
            string result = value;
            try
            {
                // Null text, multiplier 1 and text ending in a dot (a partial entry such as 12.)
                // pass through unchanged. A comma is read as the decimal point, and text that
                // fails to parse is traced and returned unscaled.
                if (multiplier != 1 && value != null && !value.EndsWith("."))
                {
                    value = value.Replace(',', '.');
                    var dvalue = double.Parse(value, CultureInfo.InvariantCulture);
                    dvalue *= multiplier;
                    result = dvalue.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("....Scale value: " + e.Message);
            }
            return result;
        }

        public static double ToDouble(string In, double Default)
        {
            try
            {
                // Commas count as decimal points; any exception, including one from null input,
                // yields Default.
                In = In.Replace(',', '.');
                return double.Parse(In, CultureInfo.InvariantCulture);
            }
            catch
            {

                return Default;
            }
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // Keeps the sub view model tags in step whenever Tag changes.
            if (propertyName == "Tag")
            {
                updateTags();
            }
        }

        private void AddSubModelsToParent(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Parent" && Parent is ApplicationViewViewModel)
            {
                // Unsubscribes first so the sub models are added only once, even if Parent changes
                // again.
                PropertyChanged -= AddSubModelsToParent;

                var parent = Parent as ApplicationViewViewModel;
                // Copies the parent's current controls, appends both sub models and passes the
                // whole list back through SetControls instead of changing Controls in place.
                IList<ControlViewModel> appViewControls = new List<ControlViewModel>(parent.Controls);

                appViewControls.Add(_lowLimitViewModel);
                appViewControls.Add(_highLimitViewModel);

                parent.SetControls(appViewControls);
            }
        }

        public static class PropertyNames
        {
            public const string LowLimit = "Low";
            public const string HighLimit = "High";
            public const string MinDifference = "MinDifference";
            public const string Unit = "Unit";
            public const string ScalingFactor = "ScalingFactor";
            public const string Decimals = "Decimals";
        }
    }
}
