/*
 * Keeps the input parameter view models of a device screen consistent with each other and with the
 * values last read from the device. SetValue loads device values into the view models and into the
 * DeviceValue baselines. OnDependenceControlsChanged reacts to input type, range, user-defined
 * limit and display unit changes by switching choice lists, units, validators and the
 * LimitLow/LimitHigh pair. ValidateViewModel and OnControlDependenceValidating check threshold and
 * hysteresis ordering against those limits, and ApplyToWorkingData makes the edited texts the new
 * baselines that IsModified compares against.
 */
namespace Act20cParameterUI.UiParameterInput
{
    using Act20cParameterUI.Controls.DependenceTextControl;
    using Act20cParameterUI.DtmIntegration;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Shared state lives in LimitLow, LimitHigh, ActiveModelValue, InputTypeValue, IsVoltage and
    /// IsUserDefined, which the range text, range selection and validation methods all read and
    /// write. The view models and their DeviceValue baselines live in ViewModels, whose enumeration
    /// is what every loop here walks over.
    /// </summary>
    internal class InputParameterViewModelManager
    {
        #region container

        /// <summary>
        /// View model Tag strings are turned into this enum with Enum.Parse, which accepts either
        /// the member name or its number. The numbers do not follow declaration order: the four
        /// thresholds are 10 to 13, their hysteresis and delay tags 14 to 25, and Range is 26.
        /// </summary>
        internal enum ControlTag
        {
            InputType = 1,
            ActivePassiveMode = 2,
            UserDefinedLow = 3,
            UserDefinedHigh = 4,
            DisplayUnit = 5,
            Display2ndUnit = 6,
            DisplayFormat = 7,
            DisplayLowerLimit = 8,
            DisplayUpperLimit = 9,
            LowLow = 10,
            LowLowHysteresis = 14,
            LowLowOnDelay = 15,
            LowLowOffDelay = 16,
            Low = 11,
            LowHysteresis = 17,
            LowOnDelay = 18,
            LowOffDelay = 19,
            High = 12,
            HighHysteresis = 20,
            HighOnDelay = 21,
            HighOffDelay = 22,
            HighHigh = 13,
            HighHighHysteresis = 23,
            HighHighOnDelay = 24,
            HighHighOffDelay = 25,
            /// <summary>
            /// Range has no device value path in SetValue; its shown text is derived from the input
            /// type, the active flag and the limits by UpdateRangDependence.
            /// </summary>
            Range = 26
        }   // Id muss mit Tag in XML-Datei übereinstimmen

        #endregion container

        #region fields

        /// <summary>
        /// Input type codes as they arrive in SetValue and as invariant-culture strings in
        /// InputTypeViewModel. Only these two codes switch the range choice list; any other code
        /// leaves the list as it was.
        /// </summary>
        private const int InputTypeCurrent = 48;
        private const int InputTypeVoltage = 32;

        /// <summary>
        /// Tolerance used for every double comparison in this class: values closer than this count
        /// as equal in UpdateRangDependence, and only differences larger than this count as user
        /// changes in IsModified.
        /// </summary>
        private readonly double Epsilon;
        /// <summary>
        /// The user-defined low and high texts are formatted with this precision, and through
        /// ScaleFromFormatId it gives their validators a scale of 0.
        /// </summary>
        private const FormatId UserDefinedPrecision = FormatId.FLOAT_X;
        private readonly TextResources TextResources;

        /// <summary>
        /// Starts as true, so edits of the user-defined low and high fields update LimitLow and
        /// LimitHigh until a Range selection sets it from the chosen text.
        /// </summary>
        private bool IsUserDefined = true;

        #endregion fields

        #region constructor/destructor

        /// <summary>
        /// multipliedUnit sets the comparison tolerance: Epsilon is half of one step of size
        /// 1/multipliedUnit. For example, multipliedUnit 1000 gives 1.0 / 2000.0 = 0.0005.
        /// </summary>
        internal InputParameterViewModelManager(TextResources textResources, int multipliedUnit)
        {
            // Computed in double arithmetic, so multipliedUnit 0 gives positive infinity instead
            // of an exception; every "< Epsilon" test is then true and every "> Epsilon" test
            // false.
            Epsilon = 1.0 / ( multipliedUnit*2.0 );
            this.TextResources = textResources;
            // The helper is built with the same text resources, so choice texts and the range
            // texts compared here come from one translation source.
            this.ViewModels = new InputParameterViewModelHelper(this.TextResources);
        }

        #endregion constructor/destructor

        #region properties (internal)

        /// <summary>
        /// A value of 1 selects the active variants of the current range texts. A Range selection
        /// sets it to 0 for every voltage and passive preset and for the user-defined choice, and
        /// to 1 only for the two active current presets.
        /// </summary>
        internal int ActiveModelValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Lower bound for LowLow, Low, High and HighHigh in Validate, inclusive. It is set by
        /// SetValue for UserDefinedLow, by user-defined edits while IsUserDefined is true, or by a
        /// range preset.
        /// </summary>
        internal double LimitLow
        {
            get;
            private set;
        }

        /// <summary>
        /// Upper bound for the four thresholds in Validate, inclusive. It is set by the same three
        /// paths as LimitLow.
        /// </summary>
        internal double LimitHigh
        {
            get;
            private set;
        }

        /// <summary>
        /// UpdateRangDependence compares this only with InputTypeCurrent; any other value,
        /// including 0 before anything is loaded, is handled as voltage there.
        /// </summary>
        internal int InputTypeValue { get; set; }
        /// <summary>
        /// Besides the named view models, this object is enumerated to reach all controls in
        /// SetStateAvailable, GetState, GetModifiedViewModels, ConnectInternallyToEvents and
        /// ValidateRelativeControls.
        /// </summary>
        internal InputParameterViewModelHelper ViewModels { get; private set; }
        /// <summary>
        /// Set only when an InputType change in OnDependenceControlsChanged matches one of the two
        /// codes, so it starts false and is not touched by SetValue.
        /// </summary>
        internal bool IsVoltage { get; private set; }

        #endregion properties (internal)

        #region methods (internal)

        /// <summary>
        /// Only the range, the user-defined limits, the four thresholds and their hysteresis fields
        /// get the unit. The delay fields and the display limits are left alone; the display limits
        /// take their unit from the display unit selection instead.
        /// </summary>
        internal void UpdateUnit(string unit)
        {
            this.ViewModels.RangeViewModel.Unit = unit;
            this.ViewModels.UserDefinedLowViewModel.Unit = unit;
            this.ViewModels.UserDefinedHighViewModel.Unit = unit;

            this.ViewModels.LowLowViewModel.Unit = unit;
            this.ViewModels.LowViewModel.Unit = unit;
            this.ViewModels.HighViewModel.Unit = unit;
            this.ViewModels.HighHighViewModel.Unit = unit;
            this.ViewModels.LowLowHysteresisViewModel.Unit = unit;
            this.ViewModels.LowHysteresisViewModel.Unit = unit;
            this.ViewModels.HighHysteresisViewModel.Unit = unit;
            this.ViewModels.HighHighHysteresisViewModel.Unit = unit;
        }

        /// <summary>
        /// Replaces the validators of the user-defined limits, thresholds, hysteresis and delay
        /// fields with new instances. Calling it again after an input type change discards the
        /// previous validators together with their bounds.
        /// </summary>
        internal void UpdateRangeValidators(bool isVoltage)
        {
            // All value fields share one span: 0 to 20 by default, or 0 to 10 for voltage.
            // Hysteresis fields therefore accept the same span as the thresholds themselves.
            double valueMin = 0;
            double valueMax = 20;
            if (isVoltage)
            {
                valueMin = 0;
                valueMax = 10;
            }

            // FLOAT_X maps to scale 0 in ScaleFromFormatId, so the user-defined limit validators
            // get scale 0.
            int scaleNo1 = this.ScaleFromFormatId(FormatId.FLOAT_X);
            this.ViewModels.UserDefinedLowViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax, 
                Helper.CurrentCulture,
                scaleNo1,
                this.TextResources);
            this.ViewModels.UserDefinedHighViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax, 
                Helper.CurrentCulture,
                scaleNo1,
                this.TextResources);

            // Thresholds and hysteresis use scale 3, which matches FLOAT_X_XXX, the format
            // DoubleToString uses to show those fields.
            int scaleNo3 = 3;
            this.ViewModels.LowLowViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax,
                Helper.CurrentCulture,
                scaleNo3,
                this.TextResources);
            this.ViewModels.LowViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax,
                Helper.CurrentCulture,
                scaleNo3,
                this.TextResources);
            this.ViewModels.HighViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax,
                Helper.CurrentCulture,
                scaleNo3,
                this.TextResources);
            this.ViewModels.HighHighViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax,
                Helper.CurrentCulture,
                scaleNo3,
                this.TextResources);
            this.ViewModels.LowLowHysteresisViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax,
                Helper.CurrentCulture,
                scaleNo3,
                this.TextResources);
            this.ViewModels.LowHysteresisViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax,
                Helper.CurrentCulture,
                scaleNo3,
                this.TextResources);
            this.ViewModels.HighHysteresisViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax,
                Helper.CurrentCulture,
                scaleNo3,
                this.TextResources);
            this.ViewModels.HighHighHysteresisViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                valueMin,
                valueMax,
                Helper.CurrentCulture,
                scaleNo3,
                this.TextResources);

            // Delay fields are bounded to 0 to 3600 with scale 0 whatever the input type;
            // isVoltage has no effect on them.
            int scaleNoTime = 0;
            this.ViewModels.LowLowOnDelayViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                0.0,
                3600.0,
                Helper.CurrentCulture,
                scaleNoTime,
                this.TextResources);
            this.ViewModels.LowLowOffDelayViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                0.0,
                3600.0,
                Helper.CurrentCulture,
                scaleNoTime,
                this.TextResources);
            this.ViewModels.LowOnDelayViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                0.0,
                3600.0,
                Helper.CurrentCulture,
                scaleNoTime,
                this.TextResources);
            this.ViewModels.LowOffDelayViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                0.0,
                3600.0,
                Helper.CurrentCulture,
                scaleNoTime,
                this.TextResources);
            this.ViewModels.HighOnDelayViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                0.0,
                3600.0,
                Helper.CurrentCulture,
                scaleNoTime,
                this.TextResources);
            this.ViewModels.HighOffDelayViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                0.0,
                3600.0,
                Helper.CurrentCulture,
                scaleNoTime,
                this.TextResources);
            this.ViewModels.HighHighOnDelayViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                0.0,
                3600.0,
                Helper.CurrentCulture,
                scaleNoTime,
                this.TextResources);
            this.ViewModels.HighHighOffDelayViewModel.Validator = new ValidatorNumericRangeFdtDouble(
                0.0,
                3600.0,
                Helper.CurrentCulture,
                scaleNoTime,
                this.TextResources);
        }

        /// <summary>
        /// Picks the range text from InputTypeValue, ActiveModelValue, LimitLow and LimitHigh. With
        /// isUpdateFromDtm true, the text is also made the range baseline, so a range loaded from
        /// the device does not count as a user change.
        /// </summary>
        internal void UpdateRangDependence(bool isUpdateFromDtm)
        {
            #region Anzeige Text anpassen

            if (this.InputTypeValue == InputTypeCurrent)
            {
                // The active checks come first, so when ActiveModelValue is 1 an active text wins
                // over the passive text with the same limits. Here the high limit is matched by
                // truncating it to int instead of the Epsilon test, so 20.7 also matches; the
                // remaining branches use the Epsilon test on both limits.
                if (this.ActiveModelValue == 1 && Math.Abs(this.LimitLow - 0d) < this.Epsilon &&
                    (int)this.LimitHigh == 20)
                {
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("CURRENTRANGE0TO20ACTIVEVALUE");
                }
                else if (this.ActiveModelValue == 1 && Math.Abs(this.LimitLow - 4d) < this.Epsilon && Math.Abs(this.LimitHigh - 20d) < this.Epsilon)
                {
                    // Example: InputTypeValue 48, ActiveModelValue 1, limits 4 and 20 give the
                    // active 4 to 20 text; with ActiveModelValue 0 the same limits fall through to
                    // the passive 4 to 20 text.
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("CURRENTRANGE4TO20ACTIVEVALUE");
                }
                else if (Math.Abs(this.LimitLow - 0d) < this.Epsilon && Math.Abs(this.LimitHigh - 20d) < this.Epsilon)
                {
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("CURRENTRANGE0TO20VALUE");
                }
                else if (Math.Abs(this.LimitLow - 4d) < this.Epsilon && Math.Abs(this.LimitHigh - 20d) < this.Epsilon)
                {
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("CURRENTRANGE4TO20VALUE");
                }
                else
                {
                    // Current limits that fit no preset, for example 2 and 18, show the
                    // user-defined range text.
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("USERDEFINEDRANGEVALUE");
                }
            }
            else
            {
                // Voltage presets are checked in the order 0 to 10, 2 to 10, 0 to 5, 1 to 5;
                // ActiveModelValue plays no part for voltage.
                if (Math.Abs(this.LimitLow - 0d) < this.Epsilon && Math.Abs(this.LimitHigh - 10d) < this.Epsilon)
                {
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("VOLTAGERANGE0TO10VALUE");
                }
                else if (Math.Abs(this.LimitLow - 2d) < this.Epsilon && Math.Abs(this.LimitHigh - 10d) < this.Epsilon)
                {
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("VOLTAGERANGE2TO10VALUE");
                }
                else if (Math.Abs(this.LimitLow - 0d) < this.Epsilon && Math.Abs(this.LimitHigh - 5d) < this.Epsilon)
                {
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("VOLTAGERANGE0TO5VALUE");
                }
                else if (Math.Abs(this.LimitLow - 1d) < this.Epsilon && Math.Abs(this.LimitHigh - 5d) < this.Epsilon)
                {
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("VOLTAGERANGE1TO5VALUE");
                }
                else
                {
                    // The same user-defined text is used for both input types, and it is the text
                    // the Range handler in OnDependenceControlsChanged compares with to set
                    // IsUserDefined.
                    this.ViewModels.RangeViewModel.Value = this.TextResources.TranslateText("USERDEFINEDRANGEVALUE");
                }
            }

            #endregion Anzeige Text anpassen 

            // Only when the values come from the device is the range value stored as the baseline
            // and Modified cleared, so IsModified for Range compares against this loaded state.
            if (isUpdateFromDtm == true)
            {
                this.ViewModels.DeviceValueRange = ConvertToDouble(this.ViewModels.RangeViewModel.Value);
                this.ViewModels.RangeViewModel.Modified = false;
            }

            // Set on every call, so the range control becomes available as soon as its text is
            // derived, whichever path called this.
            this.ViewModels.RangeViewModel.Available = true;
        }

        /// <summary>
        /// ReadOnly is always the inverse of Available, so a control is either shown and editable
        /// or unavailable and read-only for every view model in the collection.
        /// </summary>
        internal void SetStateAvailable(bool available)
        {
            foreach (ParameterControlViewModel viewModel in this.ViewModels)
            {
                viewModel.Available = available;
                viewModel.ReadOnly = !available;
            }
        }

        /// <summary>
        /// Loads one device value into its view model and into the matching DeviceValue baseline,
        /// then marks that control unmodified, valid and available. It does not refresh the range
        /// text; UpdateRangDependence reads the InputTypeValue, ActiveModelValue and limits set
        /// here.
        /// </summary>
        internal void SetValue(ControlTag tag, double value)
        {
            // Formatted once with FLOAT_X_XXX for the threshold, hysteresis and display limit
            // cases; the other cases format the value themselves.
            string valueString = this.DoubleToString(value);
            TypedParameterControlViewModel<string> viewModel = null;
            switch (tag)
            {
                #region Unteres Verhalten RANGE und Benutzerdefinierte Range

                case ControlTag.InputType:
                    // The value is truncated to int before matching, so 48.9 counts as the current
                    // code. The choice list is switched here without changing IsVoltage.
                    if ((int)value == InputTypeCurrent)
                    {
                        this.ViewModels.InputTypeViewModel.Value = Convert.ToString(InputTypeCurrent, CultureInfo.InvariantCulture);
                        this.ViewModels.RangeViewModel.SetChoices(this.ViewModels.CurrentRanges);
                    }
                    else if ((int)value == InputTypeVoltage)
                    {
                        this.ViewModels.InputTypeViewModel.Value = Convert.ToString(InputTypeVoltage, CultureInfo.InvariantCulture);
                        this.ViewModels.RangeViewModel.SetChoices(this.ViewModels.VoltageRanges);
                    }

                    // Stored even for a code that matches neither constant; in that case the input
                    // type text and the range choices keep what they had.
                    this.InputTypeValue = (int)value;

                    this.ViewModels.DeviceValueInputType = value;
                    viewModel = this.ViewModels.InputTypeViewModel;
                    break;
                // Only the active/passive flag is stored; no view model is picked, so no control
                // flags are reset for this tag.
                case ControlTag.ActivePassiveMode:
                    this.ActiveModelValue = (int)value;
                    break;
                case ControlTag.UserDefinedLow:
                    this.ViewModels.UserDefinedLowViewModel.Value = Act20cParameterUI.DtmIntegration.Helper.DoubleToString( value, UserDefinedPrecision);
                    // Loading the user-defined low also moves LimitLow, so the device limit
                    // becomes the bound used by Validate regardless of IsUserDefined.
                    this.LimitLow = value;

                    this.ViewModels.DeviceValueUserDefinedLow = value;
                    viewModel = this.ViewModels.UserDefinedLowViewModel;
                    break;
                case ControlTag.UserDefinedHigh:
                    this.ViewModels.UserDefinedHighViewModel.Value = Act20cParameterUI.DtmIntegration.Helper.DoubleToString(value, UserDefinedPrecision);
                    // Loading the user-defined high moves LimitHigh in the same way.
                    this.LimitHigh = value;

                    this.ViewModels.DeviceValueUserDefinedHigh = value;
                    viewModel = this.ViewModels.UserDefinedHighViewModel;
                    break;

                    #endregion Unteres Verhalten RANGE und Benutzerdefinierte Range 

                case ControlTag.DisplayUnit:
                    // Selection values are truncated to int and shown as invariant-culture
                    // numbers, for example 3.7 becomes "3", while the baseline keeps the
                    // untruncated value.
                    this.ViewModels.DisplayUnitViewModel.Value = Convert.ToString((int)value, CultureInfo.InvariantCulture);

                    this.ViewModels.DeviceValueDisplayUnit = value;
                    viewModel = this.ViewModels.DisplayUnitViewModel;
                    break;
                case ControlTag.Display2ndUnit:
                    this.ViewModels.Display2ndUnitViewModel.Value = Convert.ToString((int)value, CultureInfo.InvariantCulture);

                    this.ViewModels.DeviceValueDisplay2ndUnit = value;
                    viewModel = this.ViewModels.Display2ndUnitViewModel;
                    break;
                case ControlTag.DisplayFormat:
                    this.ViewModels.DisplayFormatViewModel.Value = Convert.ToString((int)value, CultureInfo.InvariantCulture);

                    this.ViewModels.DeviceValueDisplayFormat = value;
                    viewModel = this.ViewModels.DisplayFormatViewModel;
                    break;
                case ControlTag.DisplayLowerLimit:
                    this.ViewModels.DisplayLowerRangeViewModel.Value = valueString;

                    this.ViewModels.DeviceValueDisplayLowerRange = value;
                    viewModel = this.ViewModels.DisplayLowerRangeViewModel;
                    break;
                case ControlTag.DisplayUpperLimit:
                    this.ViewModels.DisplayUpperRangeViewModel.Value = valueString;

                    this.ViewModels.DeviceValueDisplayUpperRange = value;
                    viewModel = this.ViewModels.DisplayUpperRangeViewModel;
                    break;
                case ControlTag.LowLow:
                    this.ViewModels.LowLowViewModel.Value = valueString;

                    this.ViewModels.DeviceValueLowLow = value;
                    viewModel = this.ViewModels.LowLowViewModel;
                    break;
                case ControlTag.LowLowHysteresis:
                    this.ViewModels.LowLowHysteresisViewModel.Value = valueString;

                    this.ViewModels.DeviceValueLowLowHysteresis = value;
                    viewModel = this.ViewModels.LowLowHysteresisViewModel;
                    break;
                case ControlTag.LowLowOnDelay:
                    // Delay texts use FLOAT_X, the same format ApplyFloatConvention later applies
                    // to these fields.
                    this.ViewModels.LowLowOnDelayViewModel.Value = this.DoubleToStringForTime(value);

                    this.ViewModels.DeviceValueLowLowOnDelay = value;
                    viewModel = this.ViewModels.LowLowOnDelayViewModel;
                    break;
                case ControlTag.LowLowOffDelay:
                    this.ViewModels.LowLowOffDelayViewModel.Value = this.DoubleToStringForTime(value);

                    this.ViewModels.DeviceValueLowLowOffDelay = value;
                    viewModel = this.ViewModels.LowLowOffDelayViewModel;
                    break;

                case ControlTag.Low:
                    this.ViewModels.LowViewModel.Value = valueString;

                    this.ViewModels.DeviceValueLow = value;
                    viewModel = this.ViewModels.LowViewModel;
                    break;
                case ControlTag.LowHysteresis:
                    this.ViewModels.LowHysteresisViewModel.Value = valueString;

                    this.ViewModels.DeviceValueLowHysteresis = value;
                    viewModel = this.ViewModels.LowHysteresisViewModel;
                    break;
                case ControlTag.LowOnDelay:
                    this.ViewModels.LowOnDelayViewModel.Value = this.DoubleToStringForTime(value);

                    this.ViewModels.DeviceValueLowOnDelay = value;
                    viewModel = this.ViewModels.LowOnDelayViewModel;
                    break;
                case ControlTag.LowOffDelay:
                    this.ViewModels.LowOffDelayViewModel.Value = this.DoubleToStringForTime(value);

                    this.ViewModels.DeviceValueLowOffDelay = value;
                    viewModel = this.ViewModels.LowOffDelayViewModel;
                    break;

                case ControlTag.High:
                    this.ViewModels.HighViewModel.Value = valueString;

                    this.ViewModels.DeviceValueHigh = value;
                    viewModel = this.ViewModels.HighViewModel;
                    break;
                case ControlTag.HighHysteresis:
                    this.ViewModels.HighHysteresisViewModel.Value = valueString;

                    this.ViewModels.DeviceValueHighHysteresis = value;
                    viewModel = this.ViewModels.HighHysteresisViewModel;
                    break;
                case ControlTag.HighOnDelay:
                    this.ViewModels.HighOnDelayViewModel.Value = this.DoubleToStringForTime(value);

                    this.ViewModels.DeviceValueHighOnDelay = value;
                    viewModel = this.ViewModels.HighOnDelayViewModel;
                    break;
                case ControlTag.HighOffDelay:
                    this.ViewModels.HighOffDelayViewModel.Value = this.DoubleToStringForTime(value);

                    this.ViewModels.DeviceValueHighOffDelay = value;
                    viewModel = this.ViewModels.HighOffDelayViewModel;
                    break;

                case ControlTag.HighHigh:
                    this.ViewModels.HighHighViewModel.Value = valueString;

                    this.ViewModels.DeviceValueHighHigh = value;
                    viewModel = this.ViewModels.HighHighViewModel;
                    break;
                case ControlTag.HighHighHysteresis:
                    this.ViewModels.HighHighHysteresisViewModel.Value = valueString;

                    this.ViewModels.DeviceValueHighHighHysteresis = value;
                    viewModel = this.ViewModels.HighHighHysteresisViewModel;
                    break;
                case ControlTag.HighHighOnDelay:
                    this.ViewModels.HighHighOnDelayViewModel.Value = this.DoubleToStringForTime(value);

                    this.ViewModels.DeviceValueHighHighOnDelay = value;
                    viewModel = this.ViewModels.HighHighOnDelayViewModel;
                    break;
                case ControlTag.HighHighOffDelay:
                    this.ViewModels.HighHighOffDelayViewModel.Value = this.DoubleToStringForTime(value);

                    this.ViewModels.DeviceValueHighHighOffDelay = value;
                    viewModel = this.ViewModels.HighHighOffDelayViewModel;
                    break;

                // Range has no device value of its own here; it is derived later by
                // UpdateRangDependence.
                case ControlTag.Range:
                    break;
                default:
                    // Any tag number outside the listed members, which Enum.Parse or a cast can
                    // still produce, is rejected here.
                    throw new ArgumentOutOfRangeException("tag");
            }

            // A value that came from the device becomes the accepted state: not modified, valid
            // and available. The two cases that leave viewModel null skip this.
            if (viewModel != null)
            {
                viewModel.Modified = false;
                viewModel.Valid = true;
                viewModel.Available = true;
            }
        }

        /// <summary>
        /// Returns the largest State over all view models, using the numeric order of
        /// ParameterState. Starting from Neutral means an empty collection, or one where no state
        /// is above Neutral, returns Neutral.
        /// </summary>
        internal ParameterState GetState()
        {
            ParameterState state = ParameterState.Neutral;
            foreach (ParameterControlViewModel viewModel in this.ViewModels)
            {
                if (viewModel.State > state)
                {
                    state = viewModel.State;
                }
            }

            return state;
        }

        /// <summary>
        /// Collects only view models whose State is Modified (changed by the user and valid).
        /// </summary>
        internal List<ParameterControlViewModel> GetModifiedViewModels()
        {
            // A new list is built on each call, so callers may keep or change it; it is empty when
            // no control is in that state.
            List<ParameterControlViewModel> outViewModels = new List<ParameterControlViewModel>();
            foreach (ParameterControlViewModel viewModel in this.ViewModels)
            {
                if (viewModel.State == ParameterState.ValueIsChangedByUser)
                {
                    outViewModels.Add(viewModel);
                }
            }

            return outViewModels;
        }
      
        /// <summary>
        /// Parses the current text of every control back into its DeviceValue baseline. Afterwards
        /// IsModified reports no change for any field until the text is edited again. Empty texts
        /// become 0 through ConvertToDouble, and a text that does not parse raises FormatException,
        /// leaving the baselines set before it updated.
        /// </summary>
        internal void ApplyToWorkingData()
        {
            this.ViewModels.DeviceValueLowLow = this.ConvertToDouble(this.ViewModels.LowLowViewModel.Value);
            this.ViewModels.DeviceValueLowLowHysteresis = this.ConvertToDouble(this.ViewModels.LowLowHysteresisViewModel.Value);
            this.ViewModels.DeviceValueLow = this.ConvertToDouble(this.ViewModels.LowViewModel.Value);
            this.ViewModels.DeviceValueLowHysteresis = this.ConvertToDouble(this.ViewModels.LowHysteresisViewModel.Value);
            this.ViewModels.DeviceValueHigh = this.ConvertToDouble(this.ViewModels.HighViewModel.Value);
            this.ViewModels.DeviceValueHighHysteresis = this.ConvertToDouble(this.ViewModels.HighHysteresisViewModel.Value);
            this.ViewModels.DeviceValueHighHigh = this.ConvertToDouble(this.ViewModels.HighHighViewModel.Value);
            this.ViewModels.DeviceValueHighHighHysteresis = this.ConvertToDouble(this.ViewModels.HighHighHysteresisViewModel.Value);

            // Selection controls hold their code as text, so the same parsing applies to them as
            // to the numeric fields.
            this.ViewModels.DeviceValueInputType = this.ConvertToDouble(this.ViewModels.InputTypeViewModel.Value);
            this.ViewModels.DeviceValueRange = this.ConvertToDouble(this.ViewModels.RangeViewModel.Value);
            this.ViewModels.DeviceValueUserDefinedLow = this.ConvertToDouble(this.ViewModels.UserDefinedLowViewModel.Value);
            this.ViewModels.DeviceValueUserDefinedHigh = this.ConvertToDouble(this.ViewModels.UserDefinedHighViewModel.Value);
            this.ViewModels.DeviceValueDisplayUnit = this.ConvertToDouble(this.ViewModels.DisplayUnitViewModel.Value);
            this.ViewModels.DeviceValueDisplay2ndUnit = this.ConvertToDouble(this.ViewModels.Display2ndUnitViewModel.Value);
            this.ViewModels.DeviceValueDisplayFormat = this.ConvertToDouble(this.ViewModels.DisplayFormatViewModel.Value);
            this.ViewModels.DeviceValueDisplayLowerRange = this.ConvertToDouble(this.ViewModels.DisplayLowerRangeViewModel.Value);
            this.ViewModels.DeviceValueDisplayUpperRange = this.ConvertToDouble(this.ViewModels.DisplayUpperRangeViewModel.Value);
            this.ViewModels.DeviceValueLowLowOnDelay = this.ConvertToDouble(this.ViewModels.LowLowOnDelayViewModel.Value);
            this.ViewModels.DeviceValueLowLowOffDelay = this.ConvertToDouble(this.ViewModels.LowLowOffDelayViewModel.Value);
            this.ViewModels.DeviceValueLowOnDelay = this.ConvertToDouble(this.ViewModels.LowOnDelayViewModel.Value);
            this.ViewModels.DeviceValueLowOffDelay = this.ConvertToDouble(this.ViewModels.LowOffDelayViewModel.Value);
            this.ViewModels.DeviceValueHighOnDelay = this.ConvertToDouble(this.ViewModels.HighOnDelayViewModel.Value);
            this.ViewModels.DeviceValueHighOffDelay = this.ConvertToDouble(this.ViewModels.HighOffDelayViewModel.Value);
            this.ViewModels.DeviceValueHighHighOnDelay = this.ConvertToDouble(this.ViewModels.HighHighOnDelayViewModel.Value);
            this.ViewModels.DeviceValueHighHighOffDelay = this.ConvertToDouble(this.ViewModels.HighHighOffDelayViewModel.Value);
        }

        /// <summary>
        /// Reacts to a user change of a control that other controls depend on, chosen by its Tag.
        /// Tags that are not handled here, including every threshold, hysteresis and delay tag,
        /// fall through with no effect.
        /// </summary>
        internal void OnDependenceControlsChanged(TypedParameterControlViewModel<string> typeStringViewModel)
        {
            // Enum.Parse throws ArgumentException when the tag is neither a member name nor a
            // number; a numeric string outside the enum still parses and simply matches no case.
            ControlTag tag = (ControlTag)Enum.Parse(typeof(ControlTag), typeStringViewModel.Tag);
            switch (tag)
            {
                case ControlTag.InputType:
                    // The text is compared as an invariant-culture string such as "48". A value
                    // that matches neither code keeps both the choice list and IsVoltage from
                    // before.
                    if (typeStringViewModel.Value.Equals(Convert.ToString(InputTypeCurrent, CultureInfo.InvariantCulture)))
                    {
                        this.ViewModels.RangeViewModel.SetChoices(this.ViewModels.CurrentRanges);
                        this.IsVoltage = false;
                    }
                    else if (typeStringViewModel.Value.Equals(Convert.ToString(InputTypeVoltage, CultureInfo.InvariantCulture)))
                    {
                        this.ViewModels.RangeViewModel.SetChoices(this.ViewModels.VoltageRanges);
                        this.IsVoltage = true;
                    }

                    // Convert.ToInt16 throws FormatException on non-numeric text, so the input
                    // type control must hold a numeric code.
                    this.InputTypeValue = Convert.ToInt16(typeStringViewModel.Value, CultureInfo.InvariantCulture);

                    // Runs after InputTypeValue is set because the range text depends on it.
                    // Passing false keeps the range baseline, so the range can show as changed by
                    // the user.
                    this.UpdateRangDependence(false);

                    string unit = this.IsVoltage == true ? this.TextResources.TranslateText("UNIT_VOLTAGE") : this.TextResources.TranslateText("UNIT_CURRENT");

                    // The unit and the validator bounds are switched together so the value fields
                    // show and accept the span of the new input type.
                    this.UpdateUnit(unit);
                    this.UpdateRangeValidators(this.IsVoltage);
                    // Called last so the dependent controls revalidate against the new validators
                    // and limits.
                    this.ValidateRelativeControls();
                    break;
                case ControlTag.UserDefinedLow:
                    // While a preset range is selected, edits of the user-defined fields do not
                    // move the limits; the preset keeps LimitLow and LimitHigh.
                    if (!this.IsUserDefined)
                    {
                        break;
                    }

                    // Empty text becomes 0, so clearing the field while user-defined is selected
                    // sets LimitLow to 0.
                    this.LimitLow = this.ConvertToDouble(typeStringViewModel.Value);
                    break;
                case ControlTag.UserDefinedHigh:
                    if (!this.IsUserDefined)
                    {
                        break;
                    }

                    this.LimitHigh = this.ConvertToDouble(typeStringViewModel.Value);
                    break;
                case ControlTag.Range:
                    // Compared against the translated text, so the range choices must use the same
                    // translations as this class.
                    this.IsUserDefined = typeStringViewModel.Value.Equals(this.TextResources.TranslateText("USERDEFINEDRANGEVALUE"));

                    // The user-defined fields are editable only while the user-defined range is
                    // selected.
                    this.ViewModels.UserDefinedLowViewModel.Enabled = this.IsUserDefined;
                    this.ViewModels.UserDefinedHighViewModel.Enabled = this.IsUserDefined;

                    if (this.IsUserDefined)
                    {
                        // User-defined ranges are always passive here; LimitLow and LimitHigh keep
                        // their current values and are then written back into the user-defined
                        // fields below.
                        this.ActiveModelValue = 0;
                    }
                    else
                    {
                        // Preset ranges clear any error on the user-defined fields, since they are
                        // disabled and no longer edited.
                        this.ViewModels.UserDefinedLowViewModel.Valid = true;
                        this.ViewModels.UserDefinedHighViewModel.Valid = true;
                    }

                    // Each preset text sets both limits and the active flag. Example: the active 4
                    // to 20 current text gives LimitLow 4, LimitHigh 20, ActiveModelValue 1. A
                    // text matching no preset leaves all three unchanged.
                    if (typeStringViewModel.Value.Equals(this.TextResources.TranslateText("VOLTAGERANGE0TO10VALUE")))
                    {
                        this.LimitLow = 0;
                        this.LimitHigh = 10;
                        this.ActiveModelValue = 0;
                    }
                    else if (typeStringViewModel.Value.Equals(this.TextResources.TranslateText("VOLTAGERANGE2TO10VALUE")))
                    {
                        this.LimitLow = 2;
                        this.LimitHigh = 10;
                        this.ActiveModelValue = 0;
                    }
                    else if (typeStringViewModel.Value.Equals(this.TextResources.TranslateText("VOLTAGERANGE0TO5VALUE")))
                    {
                        this.LimitLow = 0;
                        this.LimitHigh = 5;
                        this.ActiveModelValue = 0;
                    }
                    else if (typeStringViewModel.Value.Equals(this.TextResources.TranslateText("VOLTAGERANGE1TO5VALUE")))
                    {
                        this.LimitLow = 1;
                        this.LimitHigh = 5;
                        this.ActiveModelValue = 0;
                    }
                    else if (typeStringViewModel.Value.Equals(this.TextResources.TranslateText("CURRENTRANGE0TO20ACTIVEVALUE")))
                    {
                        this.LimitLow = 0;
                        this.LimitHigh = 20;
                        this.ActiveModelValue = 1;
                    }
                    else if (typeStringViewModel.Value.Equals(this.TextResources.TranslateText("CURRENTRANGE4TO20ACTIVEVALUE")))
                    {
                        this.LimitLow = 4;
                        this.LimitHigh = 20;
                        this.ActiveModelValue = 1;
                    }
                    else if (typeStringViewModel.Value.Equals(this.TextResources.TranslateText("CURRENTRANGE0TO20VALUE")))
                    {
                        this.LimitLow = 0;
                        this.LimitHigh = 20;
                        this.ActiveModelValue = 0;
                    }
                    else if (typeStringViewModel.Value.Equals(this.TextResources.TranslateText("CURRENTRANGE4TO20VALUE")))
                    {
                        this.LimitLow = 4;
                        this.LimitHigh = 20;
                        this.ActiveModelValue = 0;
                    }

                    // Revalidates the thresholds against the new limits before the user-defined
                    // fields are rewritten.
                    this.ValidateRelativeControls();
                    // The user-defined fields always show the limits in effect after a Range
                    // change, formatted with UserDefinedPrecision; for a preset they show its
                    // bounds.
                    this.ViewModels.UserDefinedLowViewModel.Value = Act20cParameterUI.DtmIntegration.Helper.DoubleToString(this.LimitLow, UserDefinedPrecision);
                    this.ViewModels.UserDefinedHighViewModel.Value = Act20cParameterUI.DtmIntegration.Helper.DoubleToString(this.LimitHigh, UserDefinedPrecision);
                    break;

                #region Anpassen Anzeigeeinheit

                case ControlTag.DisplayUnit:
                    // Enum.Parse accepts the display unit as a member name or a number and throws
                    // when the text is neither.
                    InputParameterUi.DISPLAY_UNIT displayUnit = (InputParameterUi.DISPLAY_UNIT)Enum.Parse(typeof(InputParameterUi.DISPLAY_UNIT), typeStringViewModel.Value);
                    string newUnit = InputParameterViewModelHelper.DisplayUnitEnumToString(displayUnit, this.TextResources);
                    this.ViewModels.DisplayLowerRangeViewModel.Unit = newUnit;
                    this.ViewModels.DisplayUpperRangeViewModel.Unit = newUnit;

                    // The second unit choices depend on the first unit, so they are rebuilt on
                    // every display unit change.
                    this.Set2NdUnitRange(displayUnit);

                    // With no display unit selected, the second unit, format and display limit
                    // controls are all hidden.
                    bool visible = displayUnit != InputParameterUi.DISPLAY_UNIT.None;
                    this.ViewModels.Display2ndUnitViewModel.Visible = visible;
                    this.ViewModels.DisplayFormatViewModel.Visible = visible;
                    this.ViewModels.DisplayLowerRangeViewModel.Visible = visible;
                    this.ViewModels.DisplayUpperRangeViewModel.Visible = visible;
                    break;

                #endregion Anpassen Anzeigeeinheit
            }
        }

        /// <summary>
        /// Builds the second unit choice list: the none choice first, followed by the choices of
        /// the first group for which GetUnitsFromChoiceList returns true for displayUnit. Groups
        /// are tried in the order pressure, temperature, flow, mass, volume, and at most one group
        /// is added.
        /// </summary>
        private void Set2NdUnitRange(InputParameterUi.DISPLAY_UNIT displayUnit)
        {
            List<ChoiceViewModel> filterChoices = new List<ChoiceViewModel>();
            // Always present, so a unit that matches no group still leaves a list holding only the
            // none choice.
            filterChoices.AddRange(this.ViewModels.GetNoneChoice());

            if (this.ViewModels.GetUnitsFromChoiceList(this.ViewModels.GetPressureChoices(), displayUnit))
            {
                filterChoices.AddRange(this.ViewModels.GetPressureChoices());
            }
            else if (this.ViewModels.GetUnitsFromChoiceList(this.ViewModels.GetTemperatureChoices(), displayUnit))
            {
                filterChoices.AddRange(this.ViewModels.GetTemperatureChoices());
            }
            else if (this.ViewModels.GetUnitsFromChoiceList(this.ViewModels.GetFlowChoices(), displayUnit))
            {
                filterChoices.AddRange(this.ViewModels.GetFlowChoices());
            }
            else if (this.ViewModels.GetUnitsFromChoiceList(this.ViewModels.GetMassChoices(), displayUnit))
            {
                filterChoices.AddRange(this.ViewModels.GetMassChoices());
            }
            else if (this.ViewModels.GetUnitsFromChoiceList(this.ViewModels.GetVolumeChoices(), displayUnit))
            {
                filterChoices.AddRange(this.ViewModels.GetVolumeChoices());
            }

            // The list replaces the previous choices each time.
            this.ViewModels.Display2ndUnitViewModel.SetChoices(filterChoices);
        }

        /// <summary>
        /// Each true call adds the forwarding handler once to every view model, and each false call
        /// removes one; calling true twice without false in between forwards every event twice.
        /// </summary>
        internal void ConnectInternallyToEvents(bool isConnect)
        {
            foreach (ParameterControlViewModel viewModel in this.ViewModels)
            {
                if (isConnect)
                {
                    viewModel.PropertyChanged += this.HandleControlPropertyChanged;
                }
                else
                {
                    viewModel.PropertyChanged -= this.HandleControlPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Validates the control that just changed and updates its Valid, ValidatorError and
        /// Modified, then reformats its text. The user-defined limits are checked as a pair; every
        /// other tag goes through the ordering rules in Validate.
        /// </summary>
        internal void ValidateViewModel(TypedParameterControlViewModel<string> typeStringViewModel)
        {
            ControlTag tag = (ControlTag)Enum.Parse(typeof(ControlTag), typeStringViewModel.Tag);
            // Either user-defined field changing rechecks both, since low must not be greater than
            // high.
            if (tag == ControlTag.UserDefinedLow || tag == ControlTag.UserDefinedHigh)
            {
                double userDefinedLow = this.ConvertToDouble(this.ViewModels.UserDefinedLowViewModel.Value);
                double userDefinedHigh = this.ConvertToDouble(this.ViewModels.UserDefinedHighViewModel.Value);
                bool bothValid = false;

                // Equal limits pass this check. When low is greater than high, both fields become
                // invalid with one message, and bothValid stays false so Modified is not
                // recomputed.
                if (userDefinedLow > userDefinedHigh)
                {
                    string lowMsg = this.TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_LOW_SMALLER_HIGH");
                    string highMsg = this.TextResources.TranslateText("TOOLTIP_OUTPUT_UI_VALIDATIONMESSAGE_LOW_SMALLER_HIGH");
                    this.ViewModels.UserDefinedHighViewModel.Valid = this.ViewModels.UserDefinedLowViewModel.Valid = false;
                    this.ViewModels.UserDefinedHighViewModel.ValidatorError = highMsg;
                    this.ViewModels.UserDefinedLowViewModel.ValidatorError = lowMsg;
                }
                else
                {
                    // Otherwise each field takes its state from its own validator: valid when the
                    // error message is null or empty, with that message shown as the error.
                    if (this.ViewModels.UserDefinedHighViewModel.Validator != null)
                    {
                        this.ViewModels.UserDefinedHighViewModel.Valid = string.IsNullOrEmpty(this.ViewModels.UserDefinedHighViewModel.Validator.ErrorMessage);
                        this.ViewModels.UserDefinedHighViewModel.ValidatorError = this.ViewModels.UserDefinedHighViewModel.Validator.ErrorMessage;
                    }

                    if (this.ViewModels.UserDefinedLowViewModel.Validator != null)
                    {
                        this.ViewModels.UserDefinedLowViewModel.Valid = string.IsNullOrEmpty(this.ViewModels.UserDefinedLowViewModel.Validator.ErrorMessage);
                        this.ViewModels.UserDefinedLowViewModel.ValidatorError = this.ViewModels.UserDefinedLowViewModel.Validator.ErrorMessage;
                    }

                    bothValid = this.ViewModels.UserDefinedHighViewModel.Valid && this.ViewModels.UserDefinedLowViewModel.Valid;
                }

                // Called before Modified is set, so the threshold controls are revalidated against
                // the pair just checked.
                this.ValidateRelativeControls();

                if (bothValid)
                {
                    // Modified compares each parsed limit with its DeviceValue baseline within
                    // Epsilon.
                    this.ViewModels.UserDefinedHighViewModel.Modified =
                        this.IsModified(ControlTag.UserDefinedHigh, this.ConvertToDouble(this.ViewModels.UserDefinedHighViewModel.Value));
                    this.ViewModels.UserDefinedLowViewModel.Modified =
                        this.IsModified(ControlTag.UserDefinedLow, this.ConvertToDouble(this.ViewModels.UserDefinedLowViewModel.Value));
                }
            }
            else
            {
                // For tags without an ordering rule, Validate returns false and the control's
                // Valid and ValidatorError stay as they are.
                bool isValid;
                string validationText;
                // Valid and the error text are replaced only for tags that have an ordering rule.
                if (this.Validate(tag, out isValid, out validationText))
                {
                    typeStringViewModel.Valid = isValid;
                    typeStringViewModel.ValidatorError = validationText;
                    this.ValidateRelativeControls();
                }

                // Modified is updated only for a valid value; an invalid one keeps its previous
                // Modified flag.
                if (typeStringViewModel.Valid)
                {
                    typeStringViewModel.Modified = this.IsModified(tag, this.ConvertToDouble(typeStringViewModel.Value));
                }
            }

            // Runs for every tag, including the user-defined pair, so a valid value is shown in
            // its standard format after each check.
            this.ApplyFloatConvention(tag, typeStringViewModel);
        }

        /// <summary>
        /// Checks the ordering rules for one threshold or hysteresis tag and gives the first
        /// failing rule's message. It returns false, with isValid false and no text, for tags that
        /// have no rule. Every value is read from the current view model texts, so empty fields
        /// count as 0.
        /// </summary>
        private bool Validate(ControlTag tag, out bool isValid, out string validationText)
        {
            double lowLow = this.ConvertToDouble(this.ViewModels.LowLowViewModel.Value);
            double low = this.ConvertToDouble(this.ViewModels.LowViewModel.Value);
            double lowLowHysteresis = this.ConvertToDouble(this.ViewModels.LowLowHysteresisViewModel.Value);
            double lowHysteresis = this.ConvertToDouble(this.ViewModels.LowHysteresisViewModel.Value);

            double highHigh = this.ConvertToDouble(this.ViewModels.HighHighViewModel.Value);
            double high = this.ConvertToDouble(this.ViewModels.HighViewModel.Value);
            double highHysteresis = this.ConvertToDouble(this.ViewModels.HighHysteresisViewModel.Value);
            double highHighHysteresis = this.ConvertToDouble(this.ViewModels.HighHighHysteresisViewModel.Value);

            // Stays null for a valid result and for tags without a rule.
            validationText = null;
            switch (tag)
            {
                // LowLow must lie within [LimitLow, LimitHigh], must not exceed Low, and its band
                // must end at or below where Low's band starts. The checks run in this order and
                // only the first failure is reported.
                case ControlTag.LowLow:
                    isValid = false;

                    if (lowLow < this.LimitLow)
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_5");
                    }
                    else if (lowLow > this.LimitHigh)
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_4");
                    }
                    else if (!(lowLow <= low))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_1");
                    }
                    else if (!((lowLow + lowLowHysteresis) <= (low - lowHysteresis)))
                    {
                        // Example: LowLow 4 with hysteresis 0.5 and Low 6 with hysteresis 1 gives
                        // 4.5 <= 5 and passes; LowLow hysteresis 1.5 gives 5.5 > 5 and fails.
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_6");
                    }
                    else
                    {
                        isValid = true;
                    }

                    break;
                case ControlTag.LowLowHysteresis:
                    // Hysteresis fields have no limit check of their own; only the band separation
                    // is tested.
                    isValid = false;

                    if (!((lowLow + lowLowHysteresis) <= (low - lowHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_6");
                    }
                    else
                    {
                        isValid = true;
                    }

                    break;
                // Low must lie within the limits, be at least LowLow, and stay strictly below
                // High. Its band must clear LowLow's band, and low plus its hysteresis must stay
                // strictly below high minus its hysteresis.
                case ControlTag.Low:
                    isValid = false;

                    if (low < this.LimitLow)
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_5");
                    }
                    else if (low > this.LimitHigh)
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_4");
                    }
                    else if (!(lowLow <= low))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_1");
                    }
                    else if (!(low < high))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_3");
                    }
                    else if (!((lowLow + lowLowHysteresis) <= (low - lowHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_6");
                    }
                    else if (!((low + lowHysteresis) < (high - highHysteresis)))
                    {
                        // The Low/High bands use a strict comparison, so touching bands fail,
                        // while the outer bands allow touching. Example: Low 8 and High 12, each
                        // with hysteresis 2, gives 10 < 10 and fails.
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_7");
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;
                // A change of Low's hysteresis can break either neighbouring band, so both are
                // checked, LowLow's first.
                case ControlTag.LowHysteresis:
                    isValid = false;
                    if (!((lowLow + lowLowHysteresis) <= (low - lowHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_6");
                    }
                    else if (!((low + lowHysteresis) < (high - highHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_7");
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;

                // High must lie within the limits, stay strictly above Low and not exceed
                // HighHigh. Its band must clear Low's band strictly and end at or below where
                // HighHigh's band starts.
                case ControlTag.High:
                    isValid = false;

                    if (high < this.LimitLow)
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_5");
                    }
                    else if (high > this.LimitHigh)
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_4");
                    }
                    else if (!(low < high))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_3");
                    }
                    else if (!(high <= highHigh))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_2");
                    }
                    else if (!((low + lowHysteresis) < (high - highHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_7");
                    }
                    else if (!((high + highHysteresis) <= (highHigh - highHighHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_8");
                    }
                    else
                    {
                        isValid = true;
                    }

                    break;
                // A change of High's hysteresis can break either neighbouring band, so both are
                // checked, Low's first.
                case ControlTag.HighHysteresis:
                    isValid = false;

                    if (!((low + lowHysteresis) < (high - highHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_7");
                    }
                    else if (!((high + highHysteresis) <= (highHigh - highHighHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_8");
                    }
                    else
                    {
                        isValid = true;
                    }

                    break;

                // HighHigh must lie within the limits, be at least High, and its band must start
                // at or above where High's band ends.
                case ControlTag.HighHigh:
                    isValid = false;

                    if (highHigh < this.LimitLow)
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_5");
                    }
                    else if (highHigh > this.LimitHigh)
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_4");
                    }
                    else if (!(high <= highHigh))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_2");
                    }
                    else if (!((high + highHysteresis) <= (highHigh - highHighHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_8");
                    }
                    else
                    {
                        isValid = true;
                    }

                    break;
                // Only the band between High and HighHigh depends on this hysteresis.
                case ControlTag.HighHighHysteresis:
                    isValid = false;

                    if (!((high + highHysteresis) <= (highHigh - highHighHysteresis)))
                    {
                        validationText = this.TextResources.TranslateText("TOOLTIP_INPUT_UI_VALIDATIONMESSAGE_8");
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;
                // Delay, display, selection and range tags have no ordering rule.
                default:
                    isValid = false;
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Validiert alle relativen Controls
        /// </summary>
        internal void ValidateRelativeControls()
        {
            // Änderung der Validierung und Anzeige des Validierungsergebnisses entsprechend der gültigen Eingabe aktualisieren.
            foreach (ParameterControlViewModel viewModel in this.ViewModels)
            {
                DependenceTextControlViewModel dependence = viewModel as DependenceTextControlViewModel;
                if (dependence != null)
                {
                    // Flipping the flag makes it always differ from its previous value, so each
                    // call hands every dependence control a changed flag to react to, whatever its
                    // current state.
                    dependence.DependenceValidating = !dependence.DependenceValidating;
                }
            }
        }

        /// <summary>
        /// Revalidates one control when its dependence flag changes. The ordering rule from
        /// Validate is checked first, then the control's own IsValid and ErrorMessage. The result
        /// sets Valid, ValidatorError and Modified, with updatingFromDtm treating the value as
        /// loaded from the device.
        /// </summary>
        internal void OnControlDependenceValidating(
            ParameterControlViewModel parameterControlViewModel,
            bool updatingFromDtm)
        {
            // Controls that are not string-valued are skipped without any change.
            TypedParameterControlViewModel<string> typeStringViewModel =
                parameterControlViewModel as TypedParameterControlViewModel<string>;
            if (typeStringViewModel == null)
            {
                return;
            }

            // A Tag that is neither a member name nor a number makes Enum.Parse throw here.
            ControlTag tag = (ControlTag)Enum.Parse(typeof(ControlTag), typeStringViewModel.Tag);

            bool isValid;
            string validationText;
            if (!this.Validate(tag, out isValid, out validationText))
            {
                isValid = false;
            }

            bool isModified = false;
            if (isValid)
            {
                // Computed before the control's own check, from the parsed text compared with its
                // baseline within Epsilon.
                isModified = this.IsModified(tag, this.ConvertToDouble(typeStringViewModel.Value));
            }

            DependenceTextControlViewModel dependenceTextControlViewModel = typeStringViewModel as DependenceTextControlViewModel;
            if ((dependenceTextControlViewModel != null) && (isValid))
            {
                // Only a value that passed the ordering rule reaches this check; its result and
                // message then replace the ones from Validate.
                isValid = dependenceTextControlViewModel.IsValid();
                validationText = dependenceTextControlViewModel.ErrorMessage();
            }

            if (!isValid)
            {
                // An invalid value keeps its Modified flag and shows the message of the check that
                // failed.
                typeStringViewModel.Valid = false;
                typeStringViewModel.ValidatorError = validationText;
                return;
            }

            if (updatingFromDtm)
            {
                // A valid value from the device is never reported as changed, and its error text
                // is cleared.
                typeStringViewModel.Modified = false;
                typeStringViewModel.ValidatorError = null;
                return;
            }

            if (isModified)
            {
                // A valid user change is marked both valid and modified, so GetModifiedViewModels
                // can pick it up through its state.
                typeStringViewModel.Valid = true;
                typeStringViewModel.Modified = true;
                typeStringViewModel.ValidatorError = null;
                return;
            }

            // A valid value equal to its baseline only clears the error; Modified is left as it
            // is.
            typeStringViewModel.Valid = true;
            typeStringViewModel.ValidatorError = null;
        }


        /// <summary>
        /// Threshold, hysteresis and display limit texts use FLOAT_X_XXX, the format
        /// ScaleFromFormatId maps to scale 3.
        /// </summary>
        private string DoubleToString(double value)
        {
            return Act20cParameterUI.DtmIntegration.Helper.DoubleToString(value, FormatId.FLOAT_X_XXX);
        }

        /// <summary>
        /// Delay texts use FLOAT_X, the format ScaleFromFormatId maps to scale 0.
        /// </summary>
        private string DoubleToStringForTime(double value)
        {
            return Act20cParameterUI.DtmIntegration.Helper.DoubleToString(value, FormatId.FLOAT_X);
        }

        /// <summary>
        /// Parses a control text in Helper.CurrentCulture, turning null or empty text into 0.
        /// Leading and trailing white space, a leading or trailing sign and a decimal point are
        /// allowed; thousands separators and exponents are not, so such text throws
        /// FormatException. Example: "5-" parses as -5.
        /// </summary>
        private double ConvertToDouble(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            return double.Parse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                                       NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint, Helper.CurrentCulture);
        }

        /// <summary>
        /// Compares a value with the DeviceValue baseline of its tag and reports a change only when
        /// the difference exceeds Epsilon. Example: with Epsilon 0.0005 and baseline 4, 4.0004 is
        /// unchanged and 4.001 is changed.
        /// </summary>
        private bool IsModified(ControlTag tag, double value)
        {
            bool isModified = false;
            switch (tag)
            {
                #region Unteres Verhalten RANGE und Benutzerdefinierte Range

                case ControlTag.InputType:
                    isModified = Math.Abs(this.ViewModels.DeviceValueInputType - value) > this.Epsilon;
                    break;
                case ControlTag.UserDefinedLow:
                    isModified = Math.Abs(this.ViewModels.DeviceValueUserDefinedLow - value) > this.Epsilon;
                    break;
                case ControlTag.UserDefinedHigh:
                    isModified = Math.Abs(this.ViewModels.DeviceValueUserDefinedHigh - value) > this.Epsilon;
                    break;

                    #endregion Unteres Verhalten RANGE und Benutzerdefinierte Range

                case ControlTag.DisplayUnit:
                    isModified = Math.Abs(this.ViewModels.DeviceValueDisplayUnit - value) > this.Epsilon;
                    break;
                case ControlTag.Display2ndUnit:
                    isModified = Math.Abs(this.ViewModels.DeviceValueDisplay2ndUnit - value) > this.Epsilon;
                    break;
                case ControlTag.DisplayFormat:
                    isModified = Math.Abs(this.ViewModels.DeviceValueDisplayFormat - value) > this.Epsilon;
                    break;
                case ControlTag.DisplayLowerLimit:
                    isModified = Math.Abs(this.ViewModels.DeviceValueDisplayLowerRange - value) > this.Epsilon;
                    break;
                case ControlTag.DisplayUpperLimit:
                    isModified = Math.Abs(this.ViewModels.DeviceValueDisplayUpperRange - value) > this.Epsilon;
                    break;
                case ControlTag.LowLow:
                    isModified = Math.Abs(this.ViewModels.DeviceValueLowLow - value) > this.Epsilon;
                    break;
                case ControlTag.LowLowHysteresis:
                    isModified = Math.Abs(this.ViewModels.DeviceValueLowLowHysteresis - value) > this.Epsilon;
                    break;
                case ControlTag.LowLowOnDelay:
                    isModified = Math.Abs(this.ViewModels.DeviceValueLowLowOnDelay - value) > this.Epsilon;
                    break;
                case ControlTag.LowLowOffDelay:
                    isModified = Math.Abs(this.ViewModels.DeviceValueLowLowOffDelay - value) > this.Epsilon;
                    break;

                case ControlTag.Low:
                    isModified = Math.Abs(this.ViewModels.DeviceValueLow - value) > this.Epsilon;
                    break;
                case ControlTag.LowHysteresis:
                    isModified = Math.Abs(this.ViewModels.DeviceValueLowHysteresis - value) > this.Epsilon;
                    break;
                case ControlTag.LowOnDelay:
                    isModified = Math.Abs(this.ViewModels.DeviceValueLowOnDelay - value) > this.Epsilon;
                    break;
                case ControlTag.LowOffDelay:
                    isModified = Math.Abs(this.ViewModels.DeviceValueLowOffDelay - value) > this.Epsilon;
                    break;

                case ControlTag.High:
                    isModified = Math.Abs(this.ViewModels.DeviceValueHigh - value) > this.Epsilon;
                    break;
                case ControlTag.HighHysteresis:
                    isModified = Math.Abs(this.ViewModels.DeviceValueHighHysteresis - value) > this.Epsilon;
                    break;
                case ControlTag.HighOnDelay:
                    isModified = Math.Abs(this.ViewModels.DeviceValueHighOnDelay - value) > this.Epsilon;
                    break;
                case ControlTag.HighOffDelay:
                    isModified = Math.Abs(this.ViewModels.DeviceValueHighOffDelay - value) > this.Epsilon;
                    break;

                case ControlTag.HighHigh:
                    isModified = Math.Abs(this.ViewModels.DeviceValueHighHigh - value) > this.Epsilon;
                    break;
                case ControlTag.HighHighHysteresis:
                    isModified = Math.Abs(this.ViewModels.DeviceValueHighHighHysteresis - value) > this.Epsilon;
                    break;
                case ControlTag.HighHighOnDelay:
                    isModified = Math.Abs(this.ViewModels.DeviceValueHighHighOnDelay - value) > this.Epsilon;
                    break;
                case ControlTag.HighHighOffDelay:
                    isModified = Math.Abs(this.ViewModels.DeviceValueHighHighOffDelay - value) > this.Epsilon;
                    break;
                case ControlTag.Range:
                    // The range is compared like any other field, against the baseline written by
                    // UpdateRangDependence or ApplyToWorkingData.
                    isModified = Math.Abs(this.ViewModels.DeviceValueRange - value) > this.Epsilon;
                    break;
                // The active flag has no baseline, so it never counts as modified.
                case ControlTag.ActivePassiveMode:
                    break;
                default:
                    // Tag numbers outside the enum members are rejected here.
                    throw new ArgumentOutOfRangeException("tag");
            }

            return isModified;
        }

        /// <summary>
        /// Rewrites a valid control text in the standard format for its tag. An invalid control, or
        /// a text that does not parse with the same number styles as ConvertToDouble, is left
        /// exactly as typed.
        /// </summary>
        private void ApplyFloatConvention(ControlTag tag, TypedParameterControlViewModel<string> typeStringViewModel)
        {
            double valueTemp;
            if (!typeStringViewModel.Valid || !double.TryParse(typeStringViewModel.Value, NumberStyles.AllowLeadingWhite |
                                                                                           NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign |
                                                                                           NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint,
                                                                                            Helper.CurrentCulture,
                                                                                            out valueTemp))
            {
                return;                
            }

            switch (tag)
            {
                // Selection controls keep their code text unchanged.
                case ControlTag.InputType:
                case ControlTag.Range:
                case ControlTag.DisplayUnit:
                case ControlTag.Display2ndUnit:
                case ControlTag.DisplayFormat:
                    break;
                case ControlTag.LowLowOnDelay:
                case ControlTag.LowLowOffDelay:
                case ControlTag.LowOnDelay:
                case ControlTag.LowOffDelay:
                case ControlTag.HighOnDelay:
                case ControlTag.HighOffDelay:
                case ControlTag.HighHighOnDelay:
                case ControlTag.HighHighOffDelay:
                    // Example: a valid delay typed as " 12 " is rewritten in FLOAT_X as its delay
                    // format.
                    typeStringViewModel.Value = this.DoubleToStringForTime(valueTemp);
                    break;
                case ControlTag.UserDefinedLow:
                case ControlTag.UserDefinedHigh:
                    // The user-defined limits use UserDefinedPrecision, the same format SetValue
                    // and the Range handler write into them.
                    typeStringViewModel.Value = Act20cParameterUI.DtmIntegration.Helper.DoubleToString(valueTemp, UserDefinedPrecision);
                    break;
                default:
                    // Thresholds, hysteresis and display limits get FLOAT_X_XXX through
                    // DoubleToString.
                    typeStringViewModel.Value = this.DoubleToString(valueTemp);
                    break;
            }
        }

        /// <summary>
        /// Re-raises every view model's PropertyChanged with the original sender, so listeners can
        /// tell which control changed.
        /// </summary>
        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Without subscribers the event is simply dropped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Maps a float format to the number of decimal places the validators use, from 0 for
        /// FLOAT_X to 6 for FLOAT_X_XXXXXX.
        /// </summary>
        private int ScaleFromFormatId(FormatId formatId)
        {
            switch (formatId)
            {
                case FormatId.FLOAT_X:
                    return 0;

                case FormatId.FLOAT_X_X:
                    return 1;

                case FormatId.FLOAT_X_XX:
                    return 2;

                case FormatId.FLOAT_X_XXX:
                    return 3;

                case FormatId.FLOAT_X_XXXX:
                    return 4;

                case FormatId.FLOAT_X_XXXXX:
                    return 5;

                case FormatId.FLOAT_X_XXXXXX:
                    return 6;

                default:
                    // Formats not listed fall back to 3 decimal places.
                    return 3;
            }
        }

        #endregion methods (internal)

        #region event

        /// <summary>
        /// Raised only through HandleControlPropertyChanged, that is, only while
        /// ConnectInternallyToEvents(true) is in effect.
        /// </summary>
        internal event PropertyChangedEventHandler PropertyChanged;

        #endregion event
    }
}
