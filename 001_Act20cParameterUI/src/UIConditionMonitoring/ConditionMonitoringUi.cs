using System;
using System.Globalization;
using System.Windows.Forms;
using ACT20CInterfacesLib;
using Act20cParameterUI.Controls;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using Act20cParameterUI.FdtActiveX;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace Act20cParameterUI.UIConditionMonitoring
{
    internal class ConditionMonitoringUi : UserControl, IParameterView, IApplicationView
    {
        // ReSharper disable InconsistentNaming
        protected bool IsActive { get; set; }

        private bool IsEnableView = true;

        private readonly TextControlViewModel CtcOperatingTimeModel;
        private readonly TemperatureTextControlViewModel CtcCurrentDeviceTempModel;
        private readonly TemperatureTextControlViewModel CtcMaxDeviceTempModel;
        private readonly TextControlViewModel CtcAnalogInAbsoluteModel;
        private readonly TextControlViewModel CtcAnalogInRelativeModel;
        private readonly TextControlViewModel CtcAnalogInMinModel;
        private readonly TextControlViewModel CtcAnalogInMaxModel;
        private readonly TextControlViewModel CtcAnalogOutAbsoluteModel;
        private readonly TextControlViewModel CtcAnalogOutRelativeModel;
        private readonly TextControlViewModel CtcAnalogOutMinModel;
        private readonly TextControlViewModel CtcAnalogOutMaxModel;

        private readonly DtmAccess DtmAccess;
        private bool IsAnalogInputDataRead;
        private bool IsAnalogOutputDataRead;
        private bool IsObserveDataRead;
        private bool IsConditionMonitoringDataRead;
        private int AnalogInputTypeValue;
        private int AnalogOutputTypeValue;
        private int? CtcAnalogOutRangeMin;
        private int? CtcAnalogOutRangeMax;
        private int? CtcAnalogInRangeMin;
        private int? CtcAnalogInRangeMax;

        private System.ComponentModel.IContainer components;
        private ToolTip toolTipController;
        private GroupBox GbDeviceRelatedValues;
        private FdtCustomTextControl CtcCurrentDeviceTemp;
        private FdtCustomTextControl CtcMaxDeviceTemp;
        private FdtCustomTextControl CtcOperatingTime;
        private GroupBox GbIoRelatedValues;
        private FdtCustomTextControl CtcAnalogInRelativ;
        private FdtCustomTextControl CtcAnalogIn;
        private GroupBox GbAnalogIn;
        private Button BAnalogInMaxReset;
        private Button BAnalogInMinReset;
        private FdtCustomTextControl CtcAnalogInMax;
        private FdtCustomTextControl CtcAnalogInMin;
        private FdtCustomTextControl CtcAnalogOutRelativ;
        private FdtCustomTextControl CtcAnalogOut;
        private GroupBox GbAnalogOut;
        private Button BAnalogOutMaxReset;
        private FdtCustomTextControl CtcAnalogOutMin;
        private Button BAnalogOutMinReset;
        private FdtCustomTextControl CtcAnalogOutMax;
        private Timer UpdateTimer;

        public ConditionMonitoringUi(DtmAccess dtmAccess)
        {
            InitializeComponent();
            UpdateTimer.Tick += (sender, args) => ReloadData();
            this.DtmAccess = dtmAccess;
            this.DtmAccess.UpdateUi += OnDtmAccessUpdateUi;
            TextResources textResources = dtmAccess.TextResources;
            // Group Boxes
            GbDeviceRelatedValues.Text = textResources.TranslateText("UI_GROUP_BOX_CONDITION_MONITORING_DEVICE_RELATED_VALUES");
            GbIoRelatedValues.Text = textResources.TranslateText("UI_GROUP_BOX_CONDITION_MONITORING_I_O_RELATED_VALUES");
            GbAnalogIn.Text = textResources.TranslateText("UI_GROUP_BOX_CONDITION_MONITORING_ANALOG_INPUT");
            GbAnalogOut.Text = textResources.TranslateText("UI_GROUP_BOX_CONDITION_MONITORING_ANALOG_OUTPUT");
            // create label and textbox
            CtcOperatingTimeModel = new TextControlViewModel
            {
                Label = textResources.TranslateText("conditionMonitoringTime"),
                Valid = true,
                ReadOnly = true,
                Unit = textResources.TranslateText("Hour")
            };
            CtcOperatingTime.AttachViewModelElement(CtcOperatingTimeModel);
            CtcCurrentDeviceTempModel = new TemperatureTextControlViewModel(FormatId.FLOAT_X_X, textResources)
            {
                Label = textResources.TranslateText("conditionMonitoringTempCurrent"),
                Valid = true,
                ReadOnly = true,
                CurrentTemperatureUnit = TemperatureTextControlViewModel.TemperatureUnit.Celsius
            };
            CtcCurrentDeviceTemp.AttachViewModelElement(CtcCurrentDeviceTempModel);
            CtcMaxDeviceTempModel = new TemperatureTextControlViewModel(FormatId.FLOAT_X_X, textResources)
            {
                Label = textResources.TranslateText("conditionMonitoringTempMax"),
                Valid = true,
                ReadOnly = true,
                CurrentTemperatureUnit = TemperatureTextControlViewModel.TemperatureUnit.Celsius
            };
            CtcMaxDeviceTemp.AttachViewModelElement(CtcMaxDeviceTempModel);
            CtcAnalogInAbsoluteModel = new TextControlViewModel
            {
                Label = textResources.TranslateText("observeInput"),
                Valid = true,
                ReadOnly = true
            };
            CtcAnalogIn.AttachViewModelElement(CtcAnalogInAbsoluteModel);
            CtcAnalogInRelativeModel = new TextControlViewModel
            {
                // Only the unit "%" on the right side of the TextBox is displayed,
                // without any label on the left side.
                Label = string.Empty,
                Valid = true,
                ReadOnly = true
            };
            CtcAnalogInRelativ.AttachViewModelElement(CtcAnalogInRelativeModel);
            CtcAnalogInMinModel = new TextControlViewModel
            {
                Valid = true,
                ReadOnly = true
            };
            CtcAnalogInMin.AttachViewModelElement(CtcAnalogInMinModel);
            CtcAnalogInMaxModel = new TextControlViewModel
            {
                Valid = true,
                ReadOnly = true
            };
            CtcAnalogInMax.AttachViewModelElement(CtcAnalogInMaxModel);
            CtcAnalogOutAbsoluteModel = new TextControlViewModel
            {
                Label = textResources.TranslateText("observeOutput"),
                Valid = true,
                ReadOnly = true
            };
            CtcAnalogOut.AttachViewModelElement(CtcAnalogOutAbsoluteModel);
            CtcAnalogOutRelativeModel = new TextControlViewModel()
            {
                // Only the unit "%" on the right side of the TextBox is displayed,
                // without any label on the left side.
                Label = string.Empty,
                Valid = true,
                ReadOnly = true
            };
            CtcAnalogOutRelativ.AttachViewModelElement(CtcAnalogOutRelativeModel);
            CtcAnalogOutMinModel = new TextControlViewModel
            {
                Valid = true,
                ReadOnly = true
            };
            CtcAnalogOutMin.AttachViewModelElement(CtcAnalogOutMinModel);
            CtcAnalogOutMaxModel = new TextControlViewModel()
            {
                Valid = true,
                ReadOnly = true
            };
            CtcAnalogOutMax.AttachViewModelElement(CtcAnalogOutMaxModel);
            SetControlsTooltip();
        }

        private void SetControlsTooltip()
        {
            CtcOperatingTime.SetApplicationView(this);
            CtcMaxDeviceTemp.SetApplicationView(this);
            CtcCurrentDeviceTemp.SetApplicationView(this);
            CtcAnalogIn.SetApplicationView(this);
            CtcAnalogInMin.SetApplicationView(this);
            CtcAnalogInMax.SetApplicationView(this);
            CtcAnalogOut.SetApplicationView(this);
            CtcAnalogOutMin.SetApplicationView(this);
            CtcAnalogOutMax.SetApplicationView(this);
            var textResources = DtmAccess.TextResources;
            CtcOperatingTimeModel.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_DEVICE_OP_TIME");
            CtcMaxDeviceTempModel.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_DEVICE_MAX_TEMPERATURE");
            CtcCurrentDeviceTempModel.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_DEVICE_CURRENT_TEMPERATURE");
            CtcAnalogInAbsoluteModel.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_INPUT_SENSOR_VALUE");
            CtcAnalogInMinModel.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_INPUT_MIX");
            CtcAnalogInMaxModel.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_INPUT_MAX");
            CtcAnalogOutAbsoluteModel.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_OUTPUT_MONITOR_VALUE");
            CtcAnalogOutMin.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_OUTPUT_MIN");
            CtcAnalogOutMax.Tooltip = textResources.TranslateText("TOOLTIP_MONITOR_UI_OUTPUT_MAX");
        }

        public event EventHandler<EventArgs> PageStateChanged;

        [System.ComponentModel.Browsable(false)]
        public string NavigationText
        {
            get { return DtmAccess.TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_CONDITION_MONITORING"); }
        }
        public UserControl Control
        {
            get { return this; }
        }
        public ParameterState PageState
        {
            get { return InternalPageState; }
            private set
            {
                ParameterState oldState = InternalPageState;
                InternalPageState = value;
                if (oldState != InternalPageState)
                {
                    EventHandler<EventArgs> handler = PageStateChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        private ParameterState InternalPageState;

        public void EnableView(bool enable)
        {
            IsEnableView = enable;
            BAnalogInMinReset.Enabled = enable;
            BAnalogInMaxReset.Enabled = enable;
            BAnalogOutMinReset.Enabled = enable;
            BAnalogOutMaxReset.Enabled = enable;
        }

        public void Activate()
        {
            IsActive = true;
            IsAnalogInputDataRead = false;
            IsAnalogOutputDataRead = false;
            IsConditionMonitoringDataRead = false;
            IsObserveDataRead = false;
            UpdateTimer.Start();
        }

        public void Deactivate()
        {
            IsActive = false;
            UpdateTimer.Stop();
        }
        public void ReloadData()
        {
            try
            {
                if (!IsAnalogInputDataRead)
                {
                    IsAnalogInputDataRead = true;
                    DtmAccess.DtmParameters.UpdateModelRequest((ERequestType)5000);
                }
                if (!IsAnalogOutputDataRead)
                {
                    IsAnalogOutputDataRead = true;
                    DtmAccess.DtmParameters.UpdateModelRequest((ERequestType)5001);
                }
                if (!IsObserveDataRead)
                {
                    IsObserveDataRead = true;
                    DtmAccess.DtmParameters.UpdateModelRequest((ERequestType)5004);
                }
                if (!IsConditionMonitoringDataRead)
                {
                    IsConditionMonitoringDataRead = true;
                    DtmAccess.DtmParameters.UpdateModelRequest((ERequestType)5003);
                }
            }
            catch (System.Runtime.InteropServices.COMException) { }
        }

        public void ApplyChanges()
        {
        }

        #region Event handling

        private void OnDtmAccessUpdateUi(object sender, UpdateUiEventArgs args)
        {
            var ui = args.UpdateUiArgs;
            if (ui.Reason == ParameterView.TOGGLE_TEMPERATURE_ID)
            {
                var unit = (bool)args.UpdateUiArgs.Details ? TemperatureTextControlViewModel.TemperatureUnit.Fahrenheit : TemperatureTextControlViewModel.TemperatureUnit.Celsius;
                CtcCurrentDeviceTempModel.CurrentTemperatureUnit = unit;
                CtcMaxDeviceTempModel.CurrentTemperatureUnit = unit;
            }

            if (IsActive)
            {
                // analog input
                if (ui.Reason == 5000)
                {
                    if (string.Compare((ui.Details).ToString(), "Success", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        this.UpdateAvailability(true);
                        ReadAnalogInputValues();
                    }
                    else
                    {
                        this.UpdateAvailability(false);
                    }
                }

                // analog output
                if (ui.Reason == 5001)
                {
                    if (string.Compare((ui.Details).ToString(), "Success", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        this.UpdateAvailability(true);
                        ReadAnalogOutputValues();
                    }
                    else
                    {
                        this.UpdateAvailability(false);
                    }
                }

                // observe values
                if (ui.Reason == 5004)
                {
                    if (string.Compare((ui.Details).ToString(), "Success", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        this.UpdateAvailability(true);
                        UpdateObserverValues();
                        IsObserveDataRead = false;
                    }
                    else
                    {
                        this.UpdateAvailability(false);
                    }
                }

                // condition monitoring value
                if (ui.Reason == 5003)
                {
                    if (string.Compare((ui.Details).ToString(), "Success", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        this.UpdateAvailability(true);
                        UpdateDeviceValues();
                        UpateAnalogInputValues();
                        UpateAnalogOutputValues();
                        IsConditionMonitoringDataRead = false;
                    }
                    else
                    {
                        this.UpdateAvailability(false);
                    }
                }
            }
        }

        // read values from the view and store these to variables
        private void ReadAnalogInputValues()
        {
            CtcAnalogInRangeMin = null;
            if (TryGetParameter(EViewId._10000, EParameterIdentifier.INPUT_START, out int value) == ParameterState.Neutral)
            {
                this.CtcAnalogInRangeMin = value;
            }
            this.CtcAnalogInRangeMax = null;
            if (TryGetParameter(EViewId._10000, EParameterIdentifier.INPUT_END, out value) == ParameterState.Neutral)
            {
                this.CtcAnalogInRangeMax = value;
            }
            if (TryGetParameter(EViewId._10000, EParameterIdentifier.INPUT_TYPE, out value) == ParameterState.Neutral)
            {
                this.AnalogInputTypeValue = value;
            }

            string unit = string.Empty;
            string strLabelMin = string.Empty;
            string strLabelMax = string.Empty;
            if (AnalogInputTypeValue == 0x20) // enum value for analog input - VOLTAGE
            {
                unit = this.DtmAccess.TextResources.TranslateText("Volt");
                strLabelMin = this.DtmAccess.TextResources.TranslateText("conditionMonitoringAnalogInputVMin");
                strLabelMax = this.DtmAccess.TextResources.TranslateText("conditionMonitoringAnalogInputVMax");
            }
            else if (AnalogInputTypeValue == 0x30) // enum value for analog input - CURRENT
            {
                unit = this.DtmAccess.TextResources.TranslateText("Milliamper");
                strLabelMin = this.DtmAccess.TextResources.TranslateText("conditionMonitoringAnalogInputMAMin");
                strLabelMax = this.DtmAccess.TextResources.TranslateText("conditionMonitoringAnalogInputMAMax");
            }
            CtcAnalogInAbsoluteModel.Unit = unit;
            CtcAnalogInRelativeModel.Unit = this.DtmAccess.TextResources.TranslateText("Percent");
            CtcAnalogInMinModel.Label = strLabelMin;
            CtcAnalogInMinModel.Unit = unit;
            CtcAnalogInMaxModel.Label = strLabelMax;
            CtcAnalogInMaxModel.Unit = unit;
        }

        private void ReadAnalogOutputValues()
        {
            CtcAnalogOutRangeMin = null;
            if (TryGetParameter(EViewId._10001, EParameterIdentifier.MINIMUM_RANGE_CURRENT, out int value) == ParameterState.Neutral)
            {
                this.CtcAnalogOutRangeMin = value;
            }
            this.CtcAnalogOutRangeMax = null;
            if (TryGetParameter(EViewId._10001, EParameterIdentifier.MAXIMUM_RANGE_CURRENT, out value) == ParameterState.Neutral)
            {
                this.CtcAnalogOutRangeMax = value;
            }

            if (TryGetParameter(EViewId._10001, EParameterIdentifier.OUTPUT_TYPE, out value) == ParameterState.Neutral)
            {
                this.AnalogOutputTypeValue = value;
            }

            string unit = string.Empty;
            string strLabelMin = string.Empty;
            string strLabelMax = string.Empty;
            if (AnalogOutputTypeValue == 0x20) // enum value for analog Output - VOLTAGE
            {
                unit = this.DtmAccess.TextResources.TranslateText("Volt");
                strLabelMin = this.DtmAccess.TextResources.TranslateText("conditionMonitoringAnalogOutputVMin");
                strLabelMax = this.DtmAccess.TextResources.TranslateText("conditionMonitoringAnalogOutputVMax");
            }
            else if (AnalogOutputTypeValue == 0x30) // enum value for analog Output - CURRENT
            {
                unit = this.DtmAccess.TextResources.TranslateText("Milliamper");
                strLabelMin = this.DtmAccess.TextResources.TranslateText("conditionMonitoringAnalogOutputMAMin");
                strLabelMax = this.DtmAccess.TextResources.TranslateText("conditionMonitoringAnalogOutputMAMax");
            }
            CtcAnalogOutAbsoluteModel.Unit = unit;
            CtcAnalogOutRelativeModel.Unit = this.DtmAccess.TextResources.TranslateText("Percent");
            CtcAnalogOutMinModel.Label = strLabelMin;
            CtcAnalogOutMinModel.Unit = unit;
            CtcAnalogOutMaxModel.Label = strLabelMax;
            CtcAnalogOutMaxModel.Unit = unit;
        }

        private void UpateAnalogInputValues()
        {
            ParameterState stateParameter = ParameterState.InvalidValue;
            ParameterState stateParameter2 = ParameterState.InvalidValue;
            double valueMin = 0;
            double valueMax = 0;

            if (AnalogInputTypeValue != 0x20 && AnalogInputTypeValue != 0x30)
            {
                UpdateTextBoxValue(CtcAnalogInAbsoluteModel, string.Empty, ParameterState.InsecureValue);
                UpdateTextBoxValue(CtcAnalogInRelativeModel, string.Empty, ParameterState.InsecureValue);
                UpdateTextBoxValue(CtcAnalogInMinModel, string.Empty, ParameterState.InsecureValue);
                UpdateTextBoxValue(CtcAnalogInMaxModel, string.Empty, ParameterState.InsecureValue);
                return;
            }

            if (AnalogInputTypeValue == 0x20) // enum value for analog input - VOLTAGE
            {
                stateParameter = TryGetParameter(EViewId._10003, EParameterIdentifier.MIN_INPUT_VOLTAGE, out int value);

                if (stateParameter == ParameterState.Neutral)
                    valueMin = value / 1000.0f;
                else
                    valueMin = value;
                stateParameter2 = TryGetParameter(EViewId._10003, EParameterIdentifier.MAX_INPUT_VOLTAGE, out int value2);

                if (stateParameter2 == ParameterState.Neutral)
                    valueMax = value2 / 1000.0f;
                else
                    valueMax = value2;
            }
            else if (AnalogInputTypeValue == 0x30) // enum value for analog input - CURRENT
            {
                stateParameter = TryGetParameter(EViewId._10003, EParameterIdentifier.MIN_INPUT_CURRENT, out int value);

                if (stateParameter == ParameterState.Neutral)
                    valueMin = value / 1000.0f;
                else
                    valueMin = value;

                stateParameter2 = TryGetParameter(EViewId._10003, EParameterIdentifier.MAX_INPUT_CURRENT, out int value2);
                if (stateParameter2 == ParameterState.Neutral)
                    valueMax = value2 / 1000.0f;
                else
                    valueMax = value2;
            }

            UpdateTextBoxValue(CtcAnalogInMinModel, Helper.DoubleToString(valueMin, FormatId.FLOAT_X_XXX), stateParameter);
            UpdateTextBoxValue(CtcAnalogInMaxModel, Helper.DoubleToString(valueMax, FormatId.FLOAT_X_XXX), stateParameter2);
        }

        private void UpateAnalogOutputValues()
        {
            ParameterState stateParameter = ParameterState.InvalidValue;
            ParameterState stateParameter2 = ParameterState.InvalidValue;
            double valueMin = 0;
            double valueMax = 0;

            if (AnalogOutputTypeValue != 0x20 && AnalogOutputTypeValue != 0x30)
            {
                UpdateTextBoxValue(CtcAnalogOutAbsoluteModel, string.Empty, ParameterState.InsecureValue);
                UpdateTextBoxValue(CtcAnalogOutRelativeModel, string.Empty, ParameterState.InsecureValue);
                UpdateTextBoxValue(CtcAnalogOutMinModel, string.Empty, ParameterState.InsecureValue);
                UpdateTextBoxValue(CtcAnalogOutMaxModel, string.Empty, ParameterState.InsecureValue);
                return;
            }

            if (AnalogOutputTypeValue == 0x20) // enum value for analog Output - VOLTAGE
            {
                stateParameter = TryGetParameter(EViewId._10003, EParameterIdentifier.MIN_OUT_VOLTAGE, out int value);

                if (stateParameter == ParameterState.Neutral)
                    valueMin = value / 1000.0f;
                else
                    valueMin = value;

                stateParameter2 = TryGetParameter(EViewId._10003, EParameterIdentifier.MAX_OUT_VOLTAGE, out int value2);

                if (stateParameter2 == ParameterState.Neutral)
                    valueMax = value2 / 1000.0f;
                else
                    valueMax = value2;
            }
            else if (AnalogOutputTypeValue == 0x30) // enum value for analog Output - CURRENT
            {
                stateParameter = TryGetParameter(EViewId._10003, EParameterIdentifier.MIN_OUT_CURRENT, out int value);

                if (stateParameter == ParameterState.Neutral)
                    valueMin = value / 1000.0f;
                else
                    valueMin = value;

                stateParameter2 = TryGetParameter(EViewId._10003, EParameterIdentifier.MAX_OUT_CURRENT, out int value2);

                if (stateParameter2 == ParameterState.Neutral)
                    valueMax = value2 / 1000.0f;
                else
                    valueMax = value2;
            }

            UpdateTextBoxValue(CtcAnalogOutMinModel, Helper.DoubleToString(valueMin, FormatId.FLOAT_X_XXX), stateParameter);
            UpdateTextBoxValue(CtcAnalogOutMaxModel, Helper.DoubleToString(valueMax, FormatId.FLOAT_X_XXX), stateParameter2);
        }

        private void UpdateDeviceValues()
        {
            SydaRio.DtmManager.DtmUi.ViewModel.ParameterState state = TryGetParameter(EViewId._10003, EParameterIdentifier.TIME_OPERATING, out int value);
            UpdateTextBoxValue(CtcOperatingTimeModel, value.ToString(Helper.CurrentCulture), state);
            double convValue;

            state = TryGetParameter(EViewId._10003, EParameterIdentifier.MAX_TEMPERATURE, out value);
            convValue = value / 10.0f;
            UpdateTextBoxValue(CtcMaxDeviceTempModel, Helper.DoubleToString(convValue, FormatId.FLOAT_X_X), state);

            state = TryGetParameter(EViewId._10003, EParameterIdentifier.ACTUAL_TEMPERATURE, out value);
            convValue = value / 10.0f;
            UpdateTextBoxValue(CtcCurrentDeviceTempModel, Helper.DoubleToString(convValue, FormatId.FLOAT_X_X), state);
        }

        private void UpdateObserverValues()
        {
            ParameterState state = TryGetParameter(EViewId._10004, EParameterIdentifier.CURRENT_INPUT, out int value);
            double convValue = value / 1000.0f;
            this.UpdateTextBoxValue(CtcAnalogInAbsoluteModel, Helper.DoubleToString(convValue, FormatId.FLOAT_X_XXX), state);
            if (CtcAnalogInRangeMin != null && CtcAnalogInRangeMax != null)
            {
                int valueRelative = CalculateProcessValueRelative(convValue, CtcAnalogInRangeMin.Value / 1000.0, CtcAnalogInRangeMax.Value / 1000.0);
                this.UpdateTextBoxValue(CtcAnalogInRelativeModel, valueRelative.ToString(Helper.CurrentCulture), state);
            }

            state = TryGetParameter(EViewId._10004, EParameterIdentifier.OUTPUT, out int value2);
            convValue = value2 / 1000.0f;
            this.UpdateTextBoxValue(CtcAnalogOutAbsoluteModel, Helper.DoubleToString(convValue, FormatId.FLOAT_X_XXX), state);
            if (CtcAnalogOutRangeMax != null && this.CtcAnalogOutRangeMin != null)
            {
                int valueRelative = CalculateProcessValueRelative(convValue, CtcAnalogOutRangeMin.Value / 1000.0, CtcAnalogOutRangeMax.Value / 1000.0);
                this.UpdateTextBoxValue(CtcAnalogOutRelativeModel, valueRelative.ToString(Helper.CurrentCulture), state);
            }
        }

        private static int CalculateProcessValueRelative(double doubleValue, double minRange, double maxRange)
        {
            double newMinRange = minRange * -1;
            double processValue = doubleValue + newMinRange;
            double adjustedMaxRange = maxRange + newMinRange;
            int processValueRelative = 0;

            if (adjustedMaxRange > 0)
            {
                processValueRelative = (int)Math.Round(processValue * 100 / adjustedMaxRange);
            }

            processValueRelative = Math.Max(processValueRelative, 0);
            processValueRelative = Math.Min(processValueRelative, 100);
            return processValueRelative;
        }

        private void UpdateTextBoxValue(TextControlViewModel model, string value, ParameterState state)
        {
            model.ApplyValueFromString(value);
            model.Refreshing = state == ParameterState.Neutral;
            model.Valid = state == ParameterState.Neutral;
        }

        private ParameterState TryGetParameter(EViewId viewId, EParameterIdentifier parameterId, out int value)
        {
            value = 0;

            try
            {
                string parameterDescription = this.DtmAccess.DtmParameters.GetParameterDescription(1, viewId, parameterId);

                XmlEntityDeserializer xmlEntityDeserializer = new XmlEntityDeserializer();
                ControlDataInfo parameterXml = xmlEntityDeserializer.ReadControlDataInfo(parameterDescription);
                if (int.TryParse(parameterXml.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return ParameterState.Neutral;
                }
            }
            catch (System.Runtime.InteropServices.COMException) { }
            return ParameterState.InsecureValue;
        }

        private void UpdateAvailability(bool isAvailable)
        {
            this.CtcOperatingTimeModel.Available = isAvailable;
            this.CtcCurrentDeviceTempModel.Available = isAvailable;
            this.CtcMaxDeviceTempModel.Available = isAvailable;
            this.CtcAnalogInAbsoluteModel.Available = isAvailable;
            this.CtcAnalogInRelativeModel.Available = isAvailable;
            this.CtcAnalogInMinModel.Available = isAvailable;
            this.CtcAnalogInMaxModel.Available = isAvailable;
            this.CtcAnalogOutAbsoluteModel.Available = isAvailable;
            this.CtcAnalogOutRelativeModel.Available = isAvailable;
            this.CtcAnalogOutMinModel.Available = isAvailable;
            this.CtcAnalogOutMaxModel.Available = isAvailable;
            if (IsEnableView)
            {
                BAnalogInMinReset.Enabled = isAvailable;
                BAnalogInMaxReset.Enabled = isAvailable;
                BAnalogOutMinReset.Enabled = isAvailable;
                BAnalogOutMaxReset.Enabled = isAvailable;
            }
            PageState = isAvailable ? default(ParameterState) : ParameterState.InsecureValue;
        }

        private void OnAnalogInMinResetClick(object sender, EventArgs e)
        {
            string value = "0";
            EParameterIdentifier parameterId;
            if (AnalogInputTypeValue == 0x20) // enum value for analog input - VOLTAGE
            {
                parameterId = EParameterIdentifier.MIN_INPUT_VOLTAGE;
            }
            else if (AnalogInputTypeValue == 0x30) // enum value for analog input - CURRENT
            {
                parameterId = EParameterIdentifier.MIN_INPUT_CURRENT;
            }
            else
            {
                return;
            }

            this.DtmAccess.DtmParameters.SetParameterEngineeringValue(1, EViewId._10003, parameterId, ref value);
        }

        private void OnAnalogInMaxResetClick(object sender, EventArgs e)
        {
            string value = "0";
            EParameterIdentifier parameterId;
            if (AnalogInputTypeValue == 0x20) // enum value for analog input - VOLTAGE
            {
                parameterId = EParameterIdentifier.MAX_INPUT_VOLTAGE;
            }
            else if (AnalogInputTypeValue == 0x30)  // enum value for analog input - CURRENT
            {
                parameterId = EParameterIdentifier.MAX_INPUT_CURRENT;
            }
            else
            {
                return;
            }

            this.DtmAccess.DtmParameters.SetParameterEngineeringValue(1, EViewId._10003, parameterId, ref value);
        }

        private void OnAnalogOutMinResetClick(object sender, EventArgs e)
        {
            string value = "0";
            EParameterIdentifier parameterId;
            if (AnalogOutputTypeValue == 0x20) // enum value for analog Output - VOLTAGE
            {
                parameterId = EParameterIdentifier.MIN_OUT_VOLTAGE;
            }
            else if (AnalogOutputTypeValue == 0x30) // enum value for analog Output - CURRENT
            {
                parameterId = EParameterIdentifier.MIN_OUT_CURRENT;
            }
            else
            {
                return;
            }

            this.DtmAccess.DtmParameters.SetParameterEngineeringValue(1, EViewId._10003, parameterId, ref value);
        }

        private void OnAnalogOutMaxResetClick(object sender, EventArgs e)
        {
            string value = "0";
            EParameterIdentifier parameterId;
            if (AnalogOutputTypeValue == 0x20) // enum value for analog Output - VOLTAGE
            {
                parameterId = EParameterIdentifier.MAX_OUT_VOLTAGE;
            }
            else if (AnalogOutputTypeValue == 0x30) // enum value for analog Output - CURRENT
            {
                parameterId = EParameterIdentifier.MAX_OUT_CURRENT;
            }
            else
            {
                return;
            }

            this.DtmAccess.DtmParameters.SetParameterEngineeringValue(1, EViewId._10003, parameterId, ref value);
        }

        #endregion


        public int GetLabelWidth(int defaultWidth)
        {
            return defaultWidth;
        }

        public void SetTooltip(Control control, string caption)
        {
            toolTipController.SetToolTip(control, caption);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DtmAccess.UpdateUi -= OnDtmAccessUpdateUi;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        [System.CodeDom.Compiler.GeneratedCode("Visual Studio 2010 Designer", "10.0.0.0")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
            this.GbDeviceRelatedValues = new System.Windows.Forms.GroupBox();
            this.CtcCurrentDeviceTemp = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.CtcMaxDeviceTemp = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.CtcOperatingTime = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.GbIoRelatedValues = new System.Windows.Forms.GroupBox();
            this.GbAnalogOut = new System.Windows.Forms.GroupBox();
            this.BAnalogOutMaxReset = new System.Windows.Forms.Button();
            this.CtcAnalogOutMin = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.BAnalogOutMinReset = new System.Windows.Forms.Button();
            this.CtcAnalogOutMax = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.CtcAnalogOutRelativ = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.CtcAnalogInRelativ = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.CtcAnalogOut = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.CtcAnalogIn = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.GbAnalogIn = new System.Windows.Forms.GroupBox();
            this.BAnalogInMaxReset = new System.Windows.Forms.Button();
            this.BAnalogInMinReset = new System.Windows.Forms.Button();
            this.CtcAnalogInMax = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.CtcAnalogInMin = new Act20cParameterUI.Controls.FdtCustomTextControl();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.GbDeviceRelatedValues.SuspendLayout();
            this.GbIoRelatedValues.SuspendLayout();
            this.GbAnalogOut.SuspendLayout();
            this.GbAnalogIn.SuspendLayout();
            this.SuspendLayout();
            // 
            // GbDeviceRelatedValues
            // 
            this.GbDeviceRelatedValues.Controls.Add(this.CtcCurrentDeviceTemp);
            this.GbDeviceRelatedValues.Controls.Add(this.CtcMaxDeviceTemp);
            this.GbDeviceRelatedValues.Controls.Add(this.CtcOperatingTime);
            this.GbDeviceRelatedValues.Location = new System.Drawing.Point(15, 9);
            this.GbDeviceRelatedValues.Name = "GbDeviceRelatedValues";
            this.GbDeviceRelatedValues.Size = new System.Drawing.Size(500, 108);
            this.GbDeviceRelatedValues.TabIndex = 0;
            this.GbDeviceRelatedValues.TabStop = false;
            this.GbDeviceRelatedValues.Text = "Device-related Values";
            // 
            // CtcCurrentDeviceTemp
            // 
            this.CtcCurrentDeviceTemp.ControlHeight = 0;
            this.CtcCurrentDeviceTemp.ControlWidth = 0;
            this.CtcCurrentDeviceTemp.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcCurrentDeviceTemp.LabelLines = 1;
            this.CtcCurrentDeviceTemp.LabelWidth = 160;
            this.CtcCurrentDeviceTemp.Location = new System.Drawing.Point(13, 77);
            this.CtcCurrentDeviceTemp.MaxLength = 0;
            this.CtcCurrentDeviceTemp.Name = "CtcCurrentDeviceTemp";
            this.CtcCurrentDeviceTemp.Size = new System.Drawing.Size(376, 24);
            this.CtcCurrentDeviceTemp.TabIndex = 2;
            this.CtcCurrentDeviceTemp.TextBoxAutoSize = false;
            this.CtcCurrentDeviceTemp.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcCurrentDeviceTemp.TextControlReadOnly = true;
            this.CtcCurrentDeviceTemp.TextControlWidth = 0;
            this.CtcCurrentDeviceTemp.Tooltip = null;
            this.CtcCurrentDeviceTemp.UnitVisible = true;
            // 
            // CtcMaxDeviceTemp
            // 
            this.CtcMaxDeviceTemp.ControlHeight = 0;
            this.CtcMaxDeviceTemp.ControlWidth = 0;
            this.CtcMaxDeviceTemp.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcMaxDeviceTemp.LabelLines = 1;
            this.CtcMaxDeviceTemp.LabelWidth = 160;
            this.CtcMaxDeviceTemp.Location = new System.Drawing.Point(13, 47);
            this.CtcMaxDeviceTemp.MaxLength = 0;
            this.CtcMaxDeviceTemp.Name = "CtcMaxDeviceTemp";
            this.CtcMaxDeviceTemp.Size = new System.Drawing.Size(376, 24);
            this.CtcMaxDeviceTemp.TabIndex = 1;
            this.CtcMaxDeviceTemp.TextBoxAutoSize = false;
            this.CtcMaxDeviceTemp.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcMaxDeviceTemp.TextControlReadOnly = true;
            this.CtcMaxDeviceTemp.TextControlWidth = 0;
            this.CtcMaxDeviceTemp.Tooltip = null;
            this.CtcMaxDeviceTemp.UnitVisible = true;
            // 
            // CtcOperatingTime
            // 
            this.CtcOperatingTime.ControlHeight = 0;
            this.CtcOperatingTime.ControlWidth = 0;
            this.CtcOperatingTime.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcOperatingTime.LabelLines = 1;
            this.CtcOperatingTime.LabelWidth = 160;
            this.CtcOperatingTime.Location = new System.Drawing.Point(13, 17);
            this.CtcOperatingTime.MaxLength = 0;
            this.CtcOperatingTime.Name = "CtcOperatingTime";
            this.CtcOperatingTime.Size = new System.Drawing.Size(376, 24);
            this.CtcOperatingTime.TabIndex = 0;
            this.CtcOperatingTime.TextBoxAutoSize = false;
            this.CtcOperatingTime.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcOperatingTime.TextControlReadOnly = true;
            this.CtcOperatingTime.TextControlWidth = 0;
            this.CtcOperatingTime.Tooltip = null;
            this.CtcOperatingTime.UnitVisible = true;
            // 
            // GbIoRelatedValues
            // 
            this.GbIoRelatedValues.Controls.Add(this.GbAnalogOut);
            this.GbIoRelatedValues.Controls.Add(this.CtcAnalogOutRelativ);
            this.GbIoRelatedValues.Controls.Add(this.CtcAnalogInRelativ);
            this.GbIoRelatedValues.Controls.Add(this.CtcAnalogOut);
            this.GbIoRelatedValues.Controls.Add(this.CtcAnalogIn);
            this.GbIoRelatedValues.Controls.Add(this.GbAnalogIn);
            this.GbIoRelatedValues.Location = new System.Drawing.Point(15, 125);
            this.GbIoRelatedValues.Name = "GbIoRelatedValues";
            this.GbIoRelatedValues.Size = new System.Drawing.Size(500, 272);
            this.GbIoRelatedValues.TabIndex = 1;
            this.GbIoRelatedValues.TabStop = false;
            this.GbIoRelatedValues.Text = "I/O-related Values";
            // 
            // GbAnalogOut
            // 
            this.GbAnalogOut.Controls.Add(this.BAnalogOutMaxReset);
            this.GbAnalogOut.Controls.Add(this.CtcAnalogOutMin);
            this.GbAnalogOut.Controls.Add(this.BAnalogOutMinReset);
            this.GbAnalogOut.Controls.Add(this.CtcAnalogOutMax);
            this.GbAnalogOut.Location = new System.Drawing.Point(7, 177);
            this.GbAnalogOut.Name = "GbAnalogOut";
            this.GbAnalogOut.Size = new System.Drawing.Size(487, 84);
            this.GbAnalogOut.TabIndex = 5;
            this.GbAnalogOut.TabStop = false;
            this.GbAnalogOut.Text = "Analog Output";
            // 
            // BAnalogOutMaxReset
            // 
            this.BAnalogOutMaxReset.Location = new System.Drawing.Point(368, 49);
            this.BAnalogOutMaxReset.Name = "BAnalogOutMaxReset";
            this.BAnalogOutMaxReset.Size = new System.Drawing.Size(108, 23);
            this.BAnalogOutMaxReset.TabIndex = 3;
            this.BAnalogOutMaxReset.Text = "Reset";
            this.BAnalogOutMaxReset.UseVisualStyleBackColor = true;
            this.BAnalogOutMaxReset.Click += new System.EventHandler(this.OnAnalogOutMaxResetClick);
            // 
            // CtcAnalogOutMin
            // 
            this.CtcAnalogOutMin.ControlHeight = 0;
            this.CtcAnalogOutMin.ControlWidth = 0;
            this.CtcAnalogOutMin.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcAnalogOutMin.LabelLines = 1;
            this.CtcAnalogOutMin.LabelWidth = 160;
            this.CtcAnalogOutMin.Location = new System.Drawing.Point(6, 19);
            this.CtcAnalogOutMin.MaxLength = 0;
            this.CtcAnalogOutMin.Name = "CtcAnalogOutMin";
            this.CtcAnalogOutMin.Size = new System.Drawing.Size(306, 24);
            this.CtcAnalogOutMin.TabIndex = 0;
            this.CtcAnalogOutMin.TextBoxAutoSize = false;
            this.CtcAnalogOutMin.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcAnalogOutMin.TextControlReadOnly = true;
            this.CtcAnalogOutMin.TextControlWidth = 80;
            this.CtcAnalogOutMin.Tooltip = null;
            this.CtcAnalogOutMin.UnitVisible = true;
            // 
            // BAnalogOutMinReset
            // 
            this.BAnalogOutMinReset.Location = new System.Drawing.Point(368, 19);
            this.BAnalogOutMinReset.Name = "BAnalogOutMinReset";
            this.BAnalogOutMinReset.Size = new System.Drawing.Size(108, 23);
            this.BAnalogOutMinReset.TabIndex = 1;
            this.BAnalogOutMinReset.Text = "Reset";
            this.BAnalogOutMinReset.UseVisualStyleBackColor = true;
            this.BAnalogOutMinReset.Click += new System.EventHandler(this.OnAnalogOutMinResetClick);
            // 
            // CtcAnalogOutMax
            // 
            this.CtcAnalogOutMax.ControlHeight = 0;
            this.CtcAnalogOutMax.ControlWidth = 0;
            this.CtcAnalogOutMax.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcAnalogOutMax.LabelLines = 1;
            this.CtcAnalogOutMax.LabelWidth = 160;
            this.CtcAnalogOutMax.Location = new System.Drawing.Point(6, 49);
            this.CtcAnalogOutMax.MaxLength = 0;
            this.CtcAnalogOutMax.Name = "CtcAnalogOutMax";
            this.CtcAnalogOutMax.Size = new System.Drawing.Size(306, 24);
            this.CtcAnalogOutMax.TabIndex = 2;
            this.CtcAnalogOutMax.TextBoxAutoSize = false;
            this.CtcAnalogOutMax.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcAnalogOutMax.TextControlReadOnly = true;
            this.CtcAnalogOutMax.TextControlWidth = 80;
            this.CtcAnalogOutMax.Tooltip = null;
            this.CtcAnalogOutMax.UnitVisible = true;
            // 
            // CtcAnalogOutRelativ
            // 
            this.CtcAnalogOutRelativ.ControlHeight = 0;
            this.CtcAnalogOutRelativ.ControlWidth = 0;
            this.CtcAnalogOutRelativ.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcAnalogOutRelativ.LabelLines = 0;
            this.CtcAnalogOutRelativ.LabelWidth = 0;
            this.CtcAnalogOutRelativ.Location = new System.Drawing.Point(348, 147);
            this.CtcAnalogOutRelativ.MaxLength = 0;
            this.CtcAnalogOutRelativ.Name = "CtcAnalogOutRelativ";
            this.CtcAnalogOutRelativ.Size = new System.Drawing.Size(146, 24);
            this.CtcAnalogOutRelativ.TabIndex = 4;
            this.CtcAnalogOutRelativ.TextBoxAutoSize = false;
            this.CtcAnalogOutRelativ.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcAnalogOutRelativ.TextControlReadOnly = true;
            this.CtcAnalogOutRelativ.TextControlWidth = 80;
            this.CtcAnalogOutRelativ.Tooltip = null;
            this.CtcAnalogOutRelativ.UnitVisible = true;
            // 
            // CtcAnalogInRelativ
            // 
            this.CtcAnalogInRelativ.ControlHeight = 0;
            this.CtcAnalogInRelativ.ControlWidth = 0;
            this.CtcAnalogInRelativ.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcAnalogInRelativ.LabelLines = 0;
            this.CtcAnalogInRelativ.LabelWidth = 0;
            this.CtcAnalogInRelativ.Location = new System.Drawing.Point(348, 19);
            this.CtcAnalogInRelativ.MaxLength = 0;
            this.CtcAnalogInRelativ.Name = "CtcAnalogInRelativ";
            this.CtcAnalogInRelativ.Size = new System.Drawing.Size(146, 24);
            this.CtcAnalogInRelativ.TabIndex = 1;
            this.CtcAnalogInRelativ.TextBoxAutoSize = false;
            this.CtcAnalogInRelativ.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcAnalogInRelativ.TextControlReadOnly = true;
            this.CtcAnalogInRelativ.TextControlWidth = 80;
            this.CtcAnalogInRelativ.Tooltip = null;
            this.CtcAnalogInRelativ.UnitVisible = true;
            // 
            // CtcAnalogOut
            // 
            this.CtcAnalogOut.ControlHeight = 0;
            this.CtcAnalogOut.ControlWidth = 0;
            this.CtcAnalogOut.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcAnalogOut.LabelLines = 1;
            this.CtcAnalogOut.LabelWidth = 160;
            this.CtcAnalogOut.Location = new System.Drawing.Point(13, 147);
            this.CtcAnalogOut.MaxLength = 0;
            this.CtcAnalogOut.Name = "CtcAnalogOut";
            this.CtcAnalogOut.Size = new System.Drawing.Size(306, 24);
            this.CtcAnalogOut.TabIndex = 3;
            this.CtcAnalogOut.TextBoxAutoSize = false;
            this.CtcAnalogOut.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcAnalogOut.TextControlReadOnly = true;
            this.CtcAnalogOut.TextControlWidth = 80;
            this.CtcAnalogOut.Tooltip = null;
            this.CtcAnalogOut.UnitVisible = true;
            // 
            // CtcAnalogIn
            // 
            this.CtcAnalogIn.ControlHeight = 0;
            this.CtcAnalogIn.ControlWidth = 0;
            this.CtcAnalogIn.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcAnalogIn.LabelLines = 1;
            this.CtcAnalogIn.LabelWidth = 160;
            this.CtcAnalogIn.Location = new System.Drawing.Point(13, 19);
            this.CtcAnalogIn.MaxLength = 0;
            this.CtcAnalogIn.Name = "CtcAnalogIn";
            this.CtcAnalogIn.Size = new System.Drawing.Size(306, 24);
            this.CtcAnalogIn.TabIndex = 0;
            this.CtcAnalogIn.TextBoxAutoSize = false;
            this.CtcAnalogIn.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcAnalogIn.TextControlReadOnly = true;
            this.CtcAnalogIn.TextControlWidth = 80;
            this.CtcAnalogIn.Tooltip = null;
            this.CtcAnalogIn.UnitVisible = true;
            // 
            // GbAnalogIn
            // 
            this.GbAnalogIn.Controls.Add(this.BAnalogInMaxReset);
            this.GbAnalogIn.Controls.Add(this.BAnalogInMinReset);
            this.GbAnalogIn.Controls.Add(this.CtcAnalogInMax);
            this.GbAnalogIn.Controls.Add(this.CtcAnalogInMin);
            this.GbAnalogIn.Location = new System.Drawing.Point(7, 49);
            this.GbAnalogIn.Name = "GbAnalogIn";
            this.GbAnalogIn.Size = new System.Drawing.Size(487, 92);
            this.GbAnalogIn.TabIndex = 2;
            this.GbAnalogIn.TabStop = false;
            this.GbAnalogIn.Text = "Analog Input";
            // 
            // BAnalogInMaxReset
            // 
            this.BAnalogInMaxReset.Location = new System.Drawing.Point(368, 50);
            this.BAnalogInMaxReset.Name = "BAnalogInMaxReset";
            this.BAnalogInMaxReset.Size = new System.Drawing.Size(108, 23);
            this.BAnalogInMaxReset.TabIndex = 3;
            this.BAnalogInMaxReset.Text = "Reset";
            this.BAnalogInMaxReset.UseVisualStyleBackColor = true;
            this.BAnalogInMaxReset.Click += new System.EventHandler(this.OnAnalogInMaxResetClick);
            // 
            // BAnalogInMinReset
            // 
            this.BAnalogInMinReset.Location = new System.Drawing.Point(368, 20);
            this.BAnalogInMinReset.Name = "BAnalogInMinReset";
            this.BAnalogInMinReset.Size = new System.Drawing.Size(108, 23);
            this.BAnalogInMinReset.TabIndex = 1;
            this.BAnalogInMinReset.Text = "Reset";
            this.BAnalogInMinReset.UseVisualStyleBackColor = true;
            this.BAnalogInMinReset.Click += new System.EventHandler(this.OnAnalogInMinResetClick);
            // 
            // CtcAnalogInMax
            // 
            this.CtcAnalogInMax.ControlHeight = 0;
            this.CtcAnalogInMax.ControlWidth = 0;
            this.CtcAnalogInMax.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcAnalogInMax.LabelLines = 1;
            this.CtcAnalogInMax.LabelWidth = 160;
            this.CtcAnalogInMax.Location = new System.Drawing.Point(6, 49);
            this.CtcAnalogInMax.MaxLength = 0;
            this.CtcAnalogInMax.Name = "CtcAnalogInMax";
            this.CtcAnalogInMax.Size = new System.Drawing.Size(306, 24);
            this.CtcAnalogInMax.TabIndex = 2;
            this.CtcAnalogInMax.TextBoxAutoSize = false;
            this.CtcAnalogInMax.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcAnalogInMax.TextControlReadOnly = true;
            this.CtcAnalogInMax.TextControlWidth = 80;
            this.CtcAnalogInMax.Tooltip = null;
            this.CtcAnalogInMax.UnitVisible = true;
            // 
            // CtcAnalogInMin
            // 
            this.CtcAnalogInMin.ControlHeight = 0;
            this.CtcAnalogInMin.ControlWidth = 0;
            this.CtcAnalogInMin.LabelAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.CtcAnalogInMin.LabelLines = 1;
            this.CtcAnalogInMin.LabelWidth = 160;
            this.CtcAnalogInMin.Location = new System.Drawing.Point(6, 19);
            this.CtcAnalogInMin.MaxLength = 0;
            this.CtcAnalogInMin.Name = "CtcAnalogInMin";
            this.CtcAnalogInMin.Size = new System.Drawing.Size(306, 24);
            this.CtcAnalogInMin.TabIndex = 0;
            this.CtcAnalogInMin.TextBoxAutoSize = false;
            this.CtcAnalogInMin.TextControlAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.CtcAnalogInMin.TextControlReadOnly = true;
            this.CtcAnalogInMin.TextControlWidth = 80;
            this.CtcAnalogInMin.Tooltip = null;
            this.CtcAnalogInMin.UnitVisible = true;
            // 
            // UpdateTimer
            // 
            this.UpdateTimer.Interval = 250;
            // 
            // ConditionMonitoringUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.GbIoRelatedValues);
            this.Controls.Add(this.GbDeviceRelatedValues);
            this.Name = "ConditionMonitoringUi";
            this.Padding = new System.Windows.Forms.Padding(15, 0, 15, 15);
            this.Size = new System.Drawing.Size(533, 415);
            this.GbDeviceRelatedValues.ResumeLayout(false);
            this.GbIoRelatedValues.ResumeLayout(false);
            this.GbAnalogOut.ResumeLayout(false);
            this.GbAnalogIn.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private sealed class TemperatureTextControlViewModel : TextControlViewModel
        {
            internal enum TemperatureUnit
            {
                Celsius = 0,
                Fahrenheit = 1,
            }

            private readonly TextResources TextResources;
            private readonly FormatId FormatId;
            private TemperatureUnit ActualTemperatureUnit;

            public TemperatureTextControlViewModel(FormatId formatId, TextResources textResources)
            {
                TextResources = textResources;
                FormatId = formatId;
                CurrentTemperatureUnit = TemperatureUnit.Celsius;
                SetCurrentUnitText();
            }

            public TemperatureUnit CurrentTemperatureUnit
            {
                get { return ActualTemperatureUnit; }
                set
                {
                    if (ActualTemperatureUnit != value)
                    {
                        string currentValue = ConvertValueToString();
                        ActualTemperatureUnit = value;
                        this.ApplyValueFromString(currentValue);
                        SetCurrentUnitText();
                    }
                }
            }

            public new string Value
            {
                get { throw new NotSupportedException("This property is not supported, use ConvertValueToString explicitly"); }
                set { throw new NotSupportedException("This property is not supported, use ApplyValueFromString explicitly"); }
            }

            public override void ApplyValueFromString(string value)
            {
                switch (CurrentTemperatureUnit)
                {
                    case TemperatureUnit.Celsius:
                        double dValue = double.Parse(value, Helper.CurrentCulture);
                        base.Value = Helper.DoubleToString(dValue, FormatId);
                        break;
                    case TemperatureUnit.Fahrenheit:
                        double dFahrenheit = ConvertCelsiusToFahrenheit(double.Parse(value, Helper.CurrentCulture));
                        base.Value = Helper.DoubleToString(dFahrenheit, FormatId);
                        break;
                    default:
                        throw new NotSupportedException("Conversion not supported.");
                }
            }

            public override string ConvertValueToString()
            {
                switch (CurrentTemperatureUnit)
                {
                    case TemperatureUnit.Celsius:
                        return base.Value;
                    case TemperatureUnit.Fahrenheit:
                        return Helper.DoubleToString(ConvertFahrenheitToCelsius(double.Parse(base.Value, Helper.CurrentCulture)), FormatId);
                    default:
                        throw new NotSupportedException("Conversion not supported.");
                }
            }

            private void SetCurrentUnitText()
            {
                switch (CurrentTemperatureUnit)
                {
                    case TemperatureUnit.Celsius:
                        base.Unit = TextResources.TranslateText("Celsius");
                        break;
                    case TemperatureUnit.Fahrenheit:
                        base.Unit = TextResources.TranslateText("Fahrenheit");
                        break;
                    default:
                        throw new NotSupportedException("Temperature unit not supported.");
                }
            }

            private static double ConvertCelsiusToFahrenheit(double celcius)
            {
                return 1.8 * celcius + 32;
            }

            private static double ConvertFahrenheitToCelsius(double fahrenheit)
            {
                return 5.0 / 9.0 * (fahrenheit - 32);
            }
        }
    }
}
