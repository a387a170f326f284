/*
 * Shows a live observe page for the device: while active it polls input settings, output settings
 * and the observed raw input and output values, then renders them as text boxes, percent bars and
 * up to two scaled process-value displays. A 200 ms timer calls ReloadData, which sends one
 * request per kind through DtmAccess.DtmParameters. Each reply comes back through the
 * DtmAccess.UpdateUi event to OnDtmAccessUpdateUi, which calls UpdateControlValue to read the
 * cached parameters through TryGetParameter and push them into the view models. The three
 * in-flight flags and the two voltage flags are shared by these paths. Polling runs only between
 * Activate and Deactivate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

using Act20cParameterUI.Controls.PercentProgressBar;
using Act20cParameterUI.Controls.ProcessValueDisplay;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using Act20cParameterUI.FdtActiveX;
using Act20cParameterUI.UiParameterInput;
using ACT20CInterfacesLib;

namespace Act20cParameterUI.UiObserve
{
    internal partial class ObserveUi : UserControl, IParameterView, IApplicationView
    {
        /// <summary>
        /// Supplies every translated label, unit text, tooltip and error message; taken from the
        /// DtmAccess passed to the constructor.
        /// </summary>
        readonly TextResources TextResources;
        /// <summary>
        /// Route for sending read requests and fetching parameter descriptions; its UpdateUi event
        /// delivers the replies, and Dispose unsubscribes from it.
        /// </summary>
        readonly DtmAccess DtmAccess;
        /// <summary>
        /// Unit suffix for current, translated once in the constructor and reused on every refresh.
        /// </summary>
        readonly string UnitCurrent;
        readonly string UnitVoltage;
        /// <summary>
        /// True while an input-parameter request is outstanding; UpdateControlValue reads the input
        /// view only while this is set.
        /// </summary>
        bool HasReadInputData;
        bool HasReadOutputData;
        bool HasReadObserveData;
        /// <summary>
        /// Remembered between refreshes, so an output-only reply still uses the last known input
        /// type when choosing the unit.
        /// </summary>
        bool IsInputVoltage;
        bool IsOutputVoltage;
        /// <summary>
        /// Backing field for PageState; write it only through the property so PageStateChanged is
        /// raised.
        /// </summary>
        ParameterState InternalPageState;

        /// <summary>
        /// Polling period in milliseconds, applied to UpdateTimer in InitControls.
        /// </summary>
        const Int32 TIMER_INTERVAL = 200;
        /// <summary>
        /// Raw device values are integers in thousandths, so 12000 is shown as 12 and 4000 as 4.
        /// </summary>
        const Double VALUE_DIVIDED = 1000d;

        /// <summary>
        /// View models bound to the designer controls in AttachViewModels; UpdateControlValue and
        /// its helpers change the screen by writing to these.
        /// </summary>
        TextControlViewModel InputViewModel;
        TextControlViewModel OutputViewModel;
        PercentProgressBarViewModel InputProgressViewModel;
        PercentProgressBarViewModel OutputProgressViewModel;
        ProcessValueDisplayViewModel UserDefinedDisplayViewModel;
        ProcessValueDisplayViewModel SecondUserDefinedDisplayViewModel;

        /// <summary>
        /// Multiplying a value in the first unit by the factor gives the value in the second unit;
        /// for example 5 Bar times 1000 gives 5000 mBar. Only pairs in the same family are listed.
        /// The Celsius and Fahrenheit pairs carry a factor of 1, because UpdateUserDefinedDisplay
        /// converts those two pairs by formula before it reaches the lookup.
        /// </summary>
        private static readonly Dictionary<UnitConversionKey, double> ConversionMap = new Dictionary<UnitConversionKey, double>
        {
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Bar, InputParameterUi.DISPLAY_UNIT.Bar), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Bar, InputParameterUi.DISPLAY_UNIT.MBar), 1000 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Bar, InputParameterUi.DISPLAY_UNIT.Psi), 14.5037738 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.MBar, InputParameterUi.DISPLAY_UNIT.Bar), 0.001 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.MBar, InputParameterUi.DISPLAY_UNIT.MBar), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.MBar, InputParameterUi.DISPLAY_UNIT.Psi), 0.0145037738 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Psi, InputParameterUi.DISPLAY_UNIT.Bar), 0.0689475729 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Psi, InputParameterUi.DISPLAY_UNIT.MBar), 68.9475729 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Psi, InputParameterUi.DISPLAY_UNIT.Psi), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Grad_C, InputParameterUi.DISPLAY_UNIT.Grad_C), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Grad_C, InputParameterUi.DISPLAY_UNIT.Grad_F), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Grad_F, InputParameterUi.DISPLAY_UNIT.Grad_C), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Grad_F, InputParameterUi.DISPLAY_UNIT.Grad_F), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerS, InputParameterUi.DISPLAY_UNIT.LPerS), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerS, InputParameterUi.DISPLAY_UNIT.LPerM), 60 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerS, InputParameterUi.DISPLAY_UNIT.LPerH), 3600 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerM, InputParameterUi.DISPLAY_UNIT.LPerS), 0.016666666667 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerM, InputParameterUi.DISPLAY_UNIT.LPerM), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerM, InputParameterUi.DISPLAY_UNIT.LPerH), 60 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerH, InputParameterUi.DISPLAY_UNIT.LPerS), 0.000277777778 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerH, InputParameterUi.DISPLAY_UNIT.LPerM), 0.016666666667 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.LPerH, InputParameterUi.DISPLAY_UNIT.LPerH), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Liter, InputParameterUi.DISPLAY_UNIT.Liter), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Liter, InputParameterUi.DISPLAY_UNIT.QuM), 1d / 1000 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.QuM, InputParameterUi.DISPLAY_UNIT.Liter), 1000 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.QuM, InputParameterUi.DISPLAY_UNIT.QuM), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Kg, InputParameterUi.DISPLAY_UNIT.Kg), 1 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Kg, InputParameterUi.DISPLAY_UNIT.Tonne), 1d / 1000 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Tonne, InputParameterUi.DISPLAY_UNIT.Kg), 1000 },
            { UnitConversionKey.Create(InputParameterUi.DISPLAY_UNIT.Tonne, InputParameterUi.DISPLAY_UNIT.Tonne), 1 },
        };

        /// <summary>
        /// Dictionary key for ConversionMap. As a struct it uses value equality by default, so two
        /// keys with the same FromUnit and ToUnit find the same entry.
        /// </summary>
        struct UnitConversionKey
        {
            /// <summary>
            /// The properties have private setters, so this factory is the only way to build a key
            /// with both units set.
            /// </summary>
            public static UnitConversionKey Create(InputParameterUi.DISPLAY_UNIT fromUnit, InputParameterUi.DISPLAY_UNIT toUnit)
            {
                return new UnitConversionKey
                {
                    FromUnit = fromUnit,
                    ToUnit = toUnit
                };
            }

            public InputParameterUi.DISPLAY_UNIT FromUnit { get; private set; }
            public InputParameterUi.DISPLAY_UNIT ToUnit { get; private set; }
        }

        /// <summary>
        /// Raw type codes read from P_INPUT_TYPE and PO_AO_Signal. UpdateControlValue compares only
        /// with Current; every other code, not just Voltage, is treated as voltage.
        /// </summary>
        public enum INPUT_OUTPUT_TYPE : uint
        {
            Current = 0x30,
            Voltage = 0x20
        }

        /// <summary>
        /// The call order matters. InitializeComponent must create the controls before anything
        /// touches them, and AttachViewModels must create InputViewModel and OutputViewModel before
        /// SetControlsTooltip writes their tooltips. The page starts Neutral and does not poll
        /// until Activate starts the timer.
        /// </summary>
        public ObserveUi(DtmAccess dtmAccess)
        {
            InitializeComponent();

            this.TextResources = dtmAccess.TextResources;
            this.UnitCurrent = TextResources.TranslateText("UNIT_CURRENT");
            this.UnitVoltage = TextResources.TranslateText("UNIT_VOLTAGE");
            this.DtmAccess = dtmAccess;

            InitControls();
            AttachViewModels();
            SetControlsTooltip();
            ConnectEvents();

            PageState = ParameterState.Neutral;
        }

        /// <summary>
        /// Registers this control as the application view of the text controls and the displays, so
        /// they reach SetTooltip and GetLabelWidth through it.
        /// </summary>
        void SetControlsTooltip()
        {
            FdtTextControlAnalogIn.SetApplicationView(this);
            FdtTextControlAnalogOut.SetApplicationView(this);

            InputViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_OBSERVE_UI_INPUT");
            OutputViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_OBSERVE_UI_OUTPUT");

            this.MainDisplay.SetApplicationView(this);
            this.SecondDisplay.SetApplicationView(this);
        }

        /// <summary>
        /// A tick only sends requests; the values arrive later and asynchronously through
        /// OnDtmAccessUpdateUi. The UpdateUi handler is removed again in Dispose.
        /// </summary>
        void ConnectEvents()
        {
            UpdateTimer.Tick += (sender, args) =>
            {
                ReloadData();
            };

            DtmAccess.UpdateUi += OnDtmAccessUpdateUi;
        }

        /// <summary>
        /// Both text view models start disabled, which makes the observed values display-only. The
        /// two display view models are also disabled.
        /// </summary>
        void AttachViewModels()
        {
            InputViewModel = new TextControlViewModel();
            InputViewModel.Label = TextResources.TranslateText("observeInput");
            InputViewModel.Enabled = false;
            FdtTextControlAnalogIn.AttachViewModelElement(InputViewModel);

            InputProgressViewModel = new PercentProgressBarViewModel();
            PpbAnalogIn.AttachViewModelElement(InputProgressViewModel);

            OutputViewModel = new TextControlViewModel();
            OutputViewModel.Label = TextResources.TranslateText("observeOutput");
            OutputViewModel.Enabled = false;
            FdtTextControlAnalogOut.AttachViewModelElement(OutputViewModel);

            OutputProgressViewModel = new PercentProgressBarViewModel();
            PpbAnalogOut.AttachViewModelElement(OutputProgressViewModel);

            UserDefinedDisplayViewModel = new ProcessValueDisplayViewModel();
            UserDefinedDisplayViewModel.Enabled = false;
            MainDisplay.AttachViewModelElement(UserDefinedDisplayViewModel);

            SecondUserDefinedDisplayViewModel = new ProcessValueDisplayViewModel();
            SecondUserDefinedDisplayViewModel.Enabled = false;
            SecondDisplay.AttachViewModelElement(SecondUserDefinedDisplayViewModel);
        }

        /// <summary>
        /// Replaces the designer label and text widths of 40 and 120 with 70 and 80, and sets the
        /// group box captions from translated text.
        /// </summary>
        void InitControls()
        {
            FdtTextControlAnalogIn.LabelWidth = 70;
            FdtTextControlAnalogIn.TextControlWidth = 80;

            FdtTextControlAnalogOut.LabelWidth = 70;
            FdtTextControlAnalogOut.TextControlWidth = 80;

            GbAnalogProcessValue.Text = TextResources.TranslateText("UI_GROUP_BOX_PROCESS_VALUE");
            GbCurrentVoltage.Text = TextResources.TranslateText("UI_GROUP_BOX_OBSERVE_CURRENT_VOLTAGE");
            GbDisplay.Text = TextResources.TranslateText("UI_GROUP_BOX_OBSERVE_DISPLAY");

            UpdateTimer.Interval = TIMER_INTERVAL;
        }

        #region IParameterView

        public event EventHandler<EventArgs> PageStateChanged;

        public string NavigationText => TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_OBSERVE");

        public UserControl Control => this;

        /// <summary>
        /// The setter raises PageStateChanged only when the value really changes. Repeated Neutral
        /// or InvalidValue results from successive replies therefore produce no extra events.
        /// </summary>
        public ParameterState PageState
        {
            get => InternalPageState;
            private set
            {
                var oldValue = InternalPageState;
                InternalPageState = value;
                if (oldValue != InternalPageState)
                {
                    var handler = PageStateChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public void EnableView(Boolean enable)
        {
        }

        /// <summary>
        /// Starts the polling timer. The first tick sends all three requests, because Deactivate or
        /// construction leaves every flag false.
        /// </summary>
        public void Activate()
        {
            UpdateTimer.Start();
        }

        /// <summary>
        /// Stops polling and clears the in-flight flags, so the next Activate requests everything
        /// again. Replies that arrive afterwards are ignored because the timer is disabled.
        /// </summary>
        public void Deactivate()
        {
            UpdateTimer.Stop();
            HasReadInputData = false;
            HasReadOutputData = false;
            HasReadObserveData = false;
        }

        public void ReloadData()
        {
            try
            {
                // Each flag marks a request in flight. It is set when the request is sent and
                // cleared by its reply in OnDtmAccessUpdateUi, so the 200 ms timer sends a new
                // request of a kind only after the previous one has been answered. If the call
                // throws COMException, the flag stays set and that kind is not requested again
                // until Deactivate clears it.
                if (HasReadInputData == false)
                {
                    HasReadInputData = true;
                    DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.REQUEST_INPUT);
                }

                if (HasReadOutputData == false)
                {
                    HasReadOutputData = true;
                    DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.REQUEST_OUTPUT);
                }

                if (HasReadObserveData == false)
                {
                    HasReadObserveData = true;
                    DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.REQUEST_OBSERVE);
                }
            }
            catch (COMException)
            {
            }
        }

        public void ApplyChanges()
        {
        }

        #endregion IParameterView

        /// <summary>
        /// Drops replies while the timer is stopped. A reply whose Details text is "Fail" in any
        /// letter case marks the page InvalidValue. Any other reply marks it Neutral and refreshes
        /// the controls. Either way the reply's flag is cleared so the next tick asks again. The
        /// refresh runs before the flag is cleared, so the kind being answered is still counted as
        /// read inside UpdateControlValue.
        /// </summary>
        void OnDtmAccessUpdateUi(object sender, UpdateUiEventArgs args)
        {
            if (UpdateTimer.Enabled == false)
            {
                return;
            }

            var updateUiArgs = args.UpdateUiArgs;
            if (updateUiArgs.Reason == (Int32)ERequestType.REQUEST_INPUT)
            {
                if (String.Compare(updateUiArgs.Details.ToString(), "Fail", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    PageState = ParameterState.InvalidValue;
                    HasReadInputData = false;
                }
                else
                {
                    PageState = ParameterState.Neutral;
                    UpdateControlValue();
                    HasReadInputData = false;
                }
            }

            if (updateUiArgs.Reason == (Int32)ERequestType.REQUEST_OUTPUT)
            {
                if (String.Compare(updateUiArgs.Details.ToString(), "Fail", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    PageState = ParameterState.InvalidValue;
                    HasReadOutputData = false;
                }
                else
                {
                    PageState = ParameterState.Neutral;
                    UpdateControlValue();
                    HasReadOutputData = false;
                }
            }

            // Since this is the last branch, the early return on failure skips only the Neutral
            // update and the refresh for the observe reply.
            if (updateUiArgs.Reason == (Int32)ERequestType.REQUEST_OBSERVE)
            {
                if (String.Compare(updateUiArgs.Details.ToString(), "Fail", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    PageState = ParameterState.InvalidValue;
                    HasReadObserveData = false;
                    return;
                }

                PageState = ParameterState.Neutral;
                UpdateControlValue();
                HasReadObserveData = false;
            }
        }

        /// <summary>
        /// Reads only the views whose flag is still set at the moment of the call. For example, if
        /// all three requests are pending and the input reply arrives first, it reads all three
        /// views. A later output reply finds the input flag cleared and updates only the output
        /// side. A final observe reply refreshes neither side. A parameter that cannot be read
        /// keeps its default of 0.
        /// </summary>
        void UpdateControlValue()
        {
            Int32 value;
            Int32 lowAi = 0;
            Int32 highAi = 0;
            Int32 lowAo = 0;
            Int32 highAo = 0;
            Int32 displayUnit = 0;
            Int32 display2ndUnit = 0;
            Int32 displayFormat = 0;
            Int32 displayLowerLimit = 0;
            Int32 displayUpperLimit = 0;
            Int32 observeInput = 0;
            Int32 observeOutput = 0;

            if (HasReadInputData)
            {
                const EViewId viewId = EViewId.VIEW_ParameterInput;
                // IsInputVoltage keeps its old value if the input type cannot be read.
                if (TryGetParameter(EParameterIdentifier.P_INPUT_TYPE, viewId, out value))
                {
                    const Int32 CURRENT_UNIT = (Int32)INPUT_OUTPUT_TYPE.Current;
                    if (value == CURRENT_UNIT)
                    {
                        IsInputVoltage = false;
                    }
                    else
                    {
                        IsInputVoltage = true;
                    }
                }

                if (TryGetParameter(EParameterIdentifier.P_USER_DEFINED_LOW, viewId, out value))
                {
                    lowAi = value;
                }

                if (TryGetParameter(EParameterIdentifier.P_USER_DEFINED_HIGH, viewId, out value))
                {
                    highAi = value;
                }

                if (TryGetParameter(EParameterIdentifier.P_DISPLAY_UNIT, viewId, out value))
                {
                    // Unlike the limits, the unit and format codes go through
                    // CorrectParameterValue before they are stored.
                    value = (Int32)InputParameterViewModelHelper.CorrectParameterValue(
                        EParameterIdentifier.P_DISPLAY_UNIT,
                        value,
                        0
                    );
                    displayUnit = value;
                }

                if (TryGetParameter(EParameterIdentifier.P_DISPLAY_2ND_UNIT, viewId, out value))
                {
                    value = (Int32)InputParameterViewModelHelper.CorrectParameterValue(
                        EParameterIdentifier.P_DISPLAY_2ND_UNIT,
                        value,
                        0
                    );
                    display2ndUnit = value;
                }

                if (TryGetParameter(EParameterIdentifier.P_DISPLAY_FORMAT, viewId, out value))
                {
                    value = (Int32)InputParameterViewModelHelper.CorrectParameterValue(
                        EParameterIdentifier.P_DISPLAY_FORMAT,
                        value,
                        0
                    );
                    displayFormat = value;
                }

                if (TryGetParameter(EParameterIdentifier.P_DISPLAY_LOWER_LIMIT, viewId, out value))
                {
                    displayLowerLimit = value;
                }

                if (TryGetParameter(EParameterIdentifier.P_DISPLAY_UPPER_LIMIT, viewId, out value))
                {
                    displayUpperLimit = value;
                }
            }

            if (HasReadOutputData)
            {
                const EViewId viewId = EViewId.VIEW_ParameterOutput;
                if (TryGetParameter(EParameterIdentifier.PO_AO_Signal, viewId, out value))
                {
                    const Int32 CURRENT_UNIT = (Int32)INPUT_OUTPUT_TYPE.Current;
                    if (value == CURRENT_UNIT)
                    {
                        IsOutputVoltage = false;
                    }
                    else
                    {
                        IsOutputVoltage = true;
                    }
                }

                if (TryGetParameter(EParameterIdentifier.PO_AO_4mA, viewId, out value))
                {
                    lowAo = value;
                }

                if (TryGetParameter(EParameterIdentifier.PO_AO_20mA, viewId, out value))
                {
                    highAo = value;
                }
            }

            if (HasReadObserveData)
            {
                const EViewId viewId = EViewId.VIEW_Observe_Value;
                // Marks the text control available only once a value was actually read; this
                // method never resets it to false.
                if (TryGetParameter(EParameterIdentifier.PAUXOBSERVE_Input, viewId, out value))
                {
                    InputViewModel.Available = true;
                    observeInput = value;
                }

                if (TryGetParameter(EParameterIdentifier.PAUXOBSERVE_Output, viewId, out value))
                {
                    OutputViewModel.Available = true;
                    observeOutput = value;
                }
            }

            // The input side needs both the scaling limits and the live value, so it refreshes
            // only when both groups were read in this call.
            if (HasReadInputData && HasReadObserveData)
            {
                UpdateInputViewModel(observeInput, lowAi, highAi);
                UpdateUserDefinedDisplay(
                    observeInput,
                    lowAi,
                    highAi,
                    displayUnit,
                    display2ndUnit,
                    displayFormat,
                    displayLowerLimit,
                    displayUpperLimit
                );
            }

            if (HasReadOutputData && HasReadObserveData)
            {
                UpdateOutputViewModel(observeOutput, lowAo, highAo);
            }
        }

        /// <summary>
        /// Shows the live value and the range labels in volts or amps. The bar position comes from
        /// CalculateProgressValue on the raw integers, with no division by 1000.
        /// </summary>
        void UpdateInputViewModel(
            Int32 inputValue,
            Int32 low,
            Int32 high)
        {
            var unit = IsInputVoltage ? UnitVoltage : UnitCurrent;
            InputViewModel.Value = Helper.DoubleToString(inputValue / VALUE_DIVIDED, FormatId.FLOAT_X_XXX);
            InputViewModel.Unit = unit;

            InputProgressViewModel.LabelLowLimit = Helper.DoubleToString(low / VALUE_DIVIDED, FormatId.FLOAT_X_XXX) + unit;
            InputProgressViewModel.LabelHighLimit = Helper.DoubleToString(high / VALUE_DIVIDED, FormatId.FLOAT_X_XXX) + unit;
            var processValue = CalculateProgressValue(inputValue, low, high);
            InputProgressViewModel.ProgressValue = processValue;
        }

        /// <summary>
        /// Same as UpdateInputViewModel, but for the output value with the PO_AO_4mA and PO_AO_20mA
        /// limits and IsOutputVoltage.
        /// </summary>
        void UpdateOutputViewModel(
            Int32 outputValue,
            Int32 low,
            Int32 high)
        {
            var unit = IsOutputVoltage ? UnitVoltage : UnitCurrent;
            OutputViewModel.Value = Helper.DoubleToString(outputValue / VALUE_DIVIDED, FormatId.FLOAT_X_XXX);
            OutputViewModel.Unit = unit;

            OutputProgressViewModel.LabelLowLimit = Helper.DoubleToString(low / VALUE_DIVIDED, FormatId.FLOAT_X_XXX) + unit;
            OutputProgressViewModel.LabelHighLimit = Helper.DoubleToString(high / VALUE_DIVIDED, FormatId.FLOAT_X_XXX) + unit;
            var processValue = CalculateProgressValue(outputValue, low, high);
            OutputProgressViewModel.ProgressValue = processValue;
        }

        /// <summary>
        /// Maps the raw input linearly from lowAi..highAi onto
        /// displayLowerLimit..displayUpperLimit, both in thousandths. The whole group box is hidden
        /// when no unit is set or when lowAi equals highAi, which also keeps LinearInterpolation
        /// from dividing by zero.
        /// </summary>
        void UpdateUserDefinedDisplay(
            Int32 inputValue,
            Int32 lowAi,
            Int32 highAi,
            Int32 displayUnit,
            Int32 display2ndUnit,
            Int32 displayFormat,
            Int32 displayLowerLimit,
            Int32 displayUpperLimit)
        {
            var displayUnit1Id = (InputParameterUi.DISPLAY_UNIT)displayUnit;
            if (displayUnit == 0 || lowAi == highAi)
            {
                GbDisplay.Visible = false;
                return;
            }

            // An input outside the configured range shows the translated error, hides the second
            // display and leaves the main display's previous value in place.
            if (inputValue < lowAi || inputValue > highAi)
            {
                UserDefinedDisplayViewModel.ErrorMessage = TextResources.TranslateText("DisplayOutOfRangeMessage");
                SecondDisplay.Visible = false;
                GbDisplay.Visible = true;
                return;
            }

            const Double DIVIDED_BY = 1000.0;

            // The device stores format codes starting at 0, while the FormatId passed here is the
            // code plus one; a stored 0 becomes (FormatId)1.
            var formatId = (FormatId)(displayFormat + 1);
            // Worked example: input 12000 with range 4000..20000 and display limits 0..10000 gives
            // 0 + 10000 × 8000 / 16000 = 5000, and dividing by 1000 gives 5.
            var interpolatedValueMain = LinearInterpolation(inputValue, lowAi, displayLowerLimit, highAi, displayUpperLimit) / DIVIDED_BY;
            UserDefinedDisplayViewModel.ProcessValue = Helper.DoubleToString(interpolatedValueMain, formatId);
            UserDefinedDisplayViewModel.Unit = InputParameterViewModelHelper.DisplayUnitEnumToString(displayUnit1Id, TextResources);

            var displayUnit2Id = (InputParameterUi.DISPLAY_UNIT)display2ndUnit;
            if (display2ndUnit == 0)
            {
                SecondDisplay.Visible = false;
            }
            else
            {
                // Temperature pairs in opposite units need an offset, so they use the formulas.
                // All other pairs scale through ConversionMap, and a matching temperature unit on
                // both sides also falls into the table with factor 1.
                Double convertedValue = 0;
                if(displayUnit1Id == InputParameterUi.DISPLAY_UNIT.Grad_C && displayUnit2Id == InputParameterUi.DISPLAY_UNIT.Grad_F)
                {
                    convertedValue = ConvertToFahrenheit(interpolatedValueMain);
                }
                else if (displayUnit1Id == InputParameterUi.DISPLAY_UNIT.Grad_F && displayUnit2Id == InputParameterUi.DISPLAY_UNIT.Grad_C)
                {
                    convertedValue = ConvertToCelsius(interpolatedValueMain);
                }
                else
                {
                    convertedValue = ConvertValue(interpolatedValueMain, displayUnit1Id, displayUnit2Id);
                }

                SecondUserDefinedDisplayViewModel.ProcessValue = Helper.DoubleToString(convertedValue, formatId);
                SecondUserDefinedDisplayViewModel.Unit = InputParameterViewModelHelper.DisplayUnitEnumToString(displayUnit2Id, TextResources);

                SecondDisplay.Visible = true;
            }

            // Clears any earlier out-of-range message, but only on a successful in-range update.
            UserDefinedDisplayViewModel.ErrorMessage = null;
            GbDisplay.Visible = true;
        }

        /// <summary>
        /// The unit pair must be in ConversionMap. Otherwise the dictionary indexer throws
        /// KeyNotFoundException, for example for Bar to Liter.
        /// </summary>
        static Double ConvertValue(
            Double value, 
            InputParameterUi.DISPLAY_UNIT fromUnit, 
            InputParameterUi.DISPLAY_UNIT toUnit)
        {
            var key = UnitConversionKey.Create(fromUnit, toUnit);
            var conversionFactor = ConversionMap[key];
            return value * conversionFactor;
        }

        /// <summary>
        /// 100 °C gives 100 × 1.8 + 32 = 212 °F.
        /// </summary>
        private static Double ConvertToFahrenheit(Double value)
        {
            return value * 1.8 + 32;
        }

        /// <summary>
        /// 212 °F gives (212 − 32) / 1.8 = 100 °C.
        /// </summary>
        private static Double ConvertToCelsius(Double value)
        {
            return (value - 32) / 1.8;
        }

        /// <summary>
        /// Returns the y on the line through (x0, y0) and (x1, y1). Callers must make sure x1
        /// differs from x0.
        /// </summary>
        private static Double LinearInterpolation(Double x, Double x0, Double y0, Double x1, Double y1)
        {
            return y0 + ((y1 - y0) * (x - x0)) / (x1 - x0);
        }

        /// <summary>
        /// Clamps to 0 at or below low and to 100 at or above high, and otherwise returns the
        /// rounded percentage. For example, 12000 with limits 4000..20000 gives (8000 × 100) /
        /// 16000 = 50. Inside the range, a negative limit returns 0.
        /// </summary>
        static Int32 CalculateProgressValue(
            Int32 processValue, 
            Int32 low, 
            Int32 high)
        {
            if (processValue <= low)
            {
                return 0;
            }

            if (processValue >= high)
            {
                return 100;
            }

            if (high >= 0 && low >= 0 & (high - low > 0))
            {
                return (Int32)Math.Round((processValue - low) * 100d / (high - low));
            }

            return 0;
        }

        /// <summary>
        /// Reads one parameter through its XML description and parses its Value as an integer in
        /// Helper.CurrentCulture. It returns false on a COMException or on text that does not
        /// parse, and callers then ignore value.
        /// </summary>
        bool TryGetParameter(EParameterIdentifier parameterId, EViewId viewId, out Int32 value)
        {
            value = -1;

            try
            {
                var description = DtmAccess.DtmParameters.GetParameterDescription(1, viewId, parameterId);
                var deserializer = new XmlEntityDeserializer();
                if (Int32.TryParse(deserializer.ReadControlDataInfo(description).Value,
                        NumberStyles.Integer, Helper.CurrentCulture, out value))
                {
                    return true;
                }
            }
            catch (COMException)
            {
            }

            return false;
        }

        #region IApplicationView

        /// <summary>
        /// Returns the caller's default unchanged, so the bound controls keep their own label
        /// widths.
        /// </summary>
        public Int32 GetLabelWidth(Int32 defaultWidth) => defaultWidth;

        /// <summary>
        /// Called back by the bound controls through SetApplicationView; all tooltips share the one
        /// designer ToolTip component.
        /// </summary>
        public void SetTooltip(Control control, String caption)
        {
            toolTipController.SetToolTip(control, caption);
        }

        #endregion IApplicationView
    }
}
