/*
 * Shows four process alarm indicators by comparing one observed analog value against four limits
 * read from the device. While the page is active, a 250 ms timer calls ReloadData, which sends a
 * read request and an observe request through DtmAccess. Replies arrive through the
 * DtmAccess.UpdateUi event in OnDtmAccessUpdateUi, which records failures and calls
 * UpdateControlValue. That method reads the parameters back with TryGetParameter, sets each view
 * model's Value to a red or green state and updates availability. The HasRead flags shared by
 * these methods mark outstanding requests, and Deactivate clears them together with the failure
 * flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ACT20CInterfacesLib;
using Act20cParameterUI.Controls.FdtStateControl;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using Act20cParameterUI.FdtActiveX;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace Act20cParameterUI.UiProcessAlarms
{
    internal class ProcessAlarmsUi : UserControl, IParameterView, IApplicationView
    {
        private readonly TextResources TextResources;
        private readonly DtmAccess DtmAccess;
        private StateControlViewModel HighHighViewModel;
        private StateControlViewModel HighViewModel;
        private StateControlViewModel LowViewModel;
        private StateControlViewModel LowLowViewModel;
        /// <summary>
        /// True from the moment ReloadData sends the request until its reply is handled or the page
        /// is deactivated. UpdateControlValue also uses these flags to decide which parameters it
        /// reads.
        /// </summary>
        private bool HasReadInputData;
        private bool HasReadObserveData;
        /// <summary>
        /// Set from the Details text of the latest reply of each kind. While either is true,
        /// UpdateControlValue's allRead starts false.
        /// </summary>
        private bool InputReplyFailed;
        private bool ObserveReplyFailed;
        /// <summary>
        /// Backing field for PageState. Write it only through the PageState setter so that
        /// PageStateChanged fires on a change.
        /// </summary>
        private ParameterState InternalPageState;
        /// <summary>
        /// Tick interval in milliseconds, applied to UpdateTimer in ConnectEvents.
        /// </summary>
        private const int TIMER_INTERVAL = 250;

        private IContainer components;
        private GroupBox gbStatus;
        private FdtStateControl lowlowSate;
        private FdtStateControl lowSate;
        private FdtStateControl highSate;
        private FdtStateControl highHighSate;
        private Timer UpdateTimer;
        private ToolTip toolTipController;

        public ProcessAlarmsUi(DtmAccess dtmAccess)
        {
            // The controls must exist before anything labels them. AttachViewModels must run
            // before SetControlsTooltip, because that method writes Tooltip on the view models
            // that AttachViewModels creates.
            InitializeComponent();
            TextResources = dtmAccess.TextResources;
            DtmAccess = dtmAccess;
            InitControls();
            AttachViewModels();
            SetControlsTooltip();
            ConnectEvents();
        }

        #region IParameterView::Properties and Events

        public event EventHandler<EventArgs> PageStateChanged;

        public string NavigationText
        {
            get { return TextResources.TranslateText("UI_TEXT_NAVIGATION_AREA_PROCESS_ALARMS"); }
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
                var previousState = InternalPageState;
                InternalPageState = value;
                // The event is raised only when the state actually changes, so repeated
                // UpdateAvailabilty(false) calls raise it once.
                if (InternalPageState != previousState)
                {
                    var handler = PageStateChanged;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region IParameterView::Methods

        public void EnableView(bool enable)
        {
            //not needed
        }

        public void Activate()
        {
            // Ticks begin only here. With a Windows Forms timer, the first ReloadData runs after
            // one 250 ms interval, not immediately.
            UpdateTimer.Start();
        }

        public void Deactivate()
        {
            // A stopped timer makes OnDtmAccessUpdateUi drop later replies, including replies to
            // requests sent before this call. Clearing the flags lets the next Activate send both
            // requests afresh.
            UpdateTimer.Stop();
            HasReadInputData = false;
            HasReadObserveData = false;
            InputReplyFailed = false;
            ObserveReplyFailed = false;
        }

        public void ReloadData()
        {
            try
            {
                // Each flag stays set while its request is outstanding, so a 250 ms tick never
                // queues a second request of the same kind. The flag is cleared by the reply or
                // by Deactivate, so after a COMException that request is not sent again until
                // the page is deactivated.
                if (!HasReadInputData)
                {
                    HasReadInputData = true;
                    DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.ERequestTypeReadFromHart);
                }
                if (!HasReadObserveData)
                {
                    HasReadObserveData = true;
                    DtmAccess.DtmParameters.UpdateModelRequest(ERequestType.ERequestTypeObserveAnalogInputData);
                }
            }
            catch (COMException)
            {
            }
        }

        public void ApplyChanges()
        {
            //Page has no values to be changed
        }

        public int GetLabelWidth(int defaultWidth)
        {
            return defaultWidth;
        }

        public void SetTooltip(Control control, string caption)
        {
            toolTipController.SetToolTip(control, caption);
        }

        #endregion

        #region Private methods

        private void SetControlsTooltip()
        {
            highHighSate.SetApplicationView(this);
            highSate.SetApplicationView(this);
            lowSate.SetApplicationView(this);
            lowlowSate.SetApplicationView(this);
            HighHighViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_ALARMS_UI_HIGHHIGH");
            HighViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_ALARMS_UI_HIGH");
            LowViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_ALARMS_UI_LOW");
            LowLowViewModel.Tooltip = TextResources.TranslateText("TOOLTIP_ALARMS_UI_LOWLOW");
        }

        private void ConnectEvents()
        {
            // Setup timer
            UpdateTimer.Interval = TIMER_INTERVAL;
            // Each tick calls ReloadData, which sends only the requests whose flags are clear.
            UpdateTimer.Tick += (sender, args) => { ReloadData(); };
            // The subscription lasts until Dispose removes it.
            DtmAccess.UpdateUi +=
                OnDtmAccessUpdateUi;
        }

        private void InitControls()
        {
            gbStatus.Text = TextResources.TranslateText("UI_GROUP_BOX_PROCESS_ALARMS_STATUS");
        }

        private void AttachViewModels()
        {
            HighHighViewModel = new StateControlViewModel();
            HighHighViewModel.Label = TextResources.TranslateText("analogInputHighHigh");
            highHighSate.AttachViewModelElement(HighHighViewModel);

            HighViewModel = new StateControlViewModel();
            HighViewModel.Label = TextResources.TranslateText("analogInputHigh");
            highSate.AttachViewModelElement(HighViewModel);

            LowViewModel = new StateControlViewModel();
            LowViewModel.Label = TextResources.TranslateText("analogInputLow");
            lowSate.AttachViewModelElement(LowViewModel);

            LowLowViewModel = new StateControlViewModel();
            LowLowViewModel.Label = TextResources.TranslateText("analogInputLowLow");
            lowlowSate.AttachViewModelElement(LowLowViewModel);
        }

        private void UpdateAvailabilty(bool isAvailable)
        {
            HighHighViewModel.Available = isAvailable;
            HighViewModel.Available = isAvailable;
            LowViewModel.Available = isAvailable;
            LowLowViewModel.Available = isAvailable;

            // Maps true to Neutral and false to InvalidValue, and the setter raises
            // PageStateChanged only if this differs from the current state.
            PageState = isAvailable ? ParameterState.Neutral : ParameterState.InvalidValue;
        }

        private void OnDtmAccessUpdateUi(object sender, UpdateUiEventArgs args)
        {
            // UpdateTimer.Enabled serves as the active flag for the page, so replies are handled
            // only between Activate and Deactivate.
            if (! UpdateTimer.Enabled)
                return;

            var uiArgs = args.UpdateUiArgs;
            if (uiArgs.Reason == (int) ERequestType.ERequestTypeReadFromHart)
            {
                // Details is compared with "Fail" ignoring case, so "FAIL" also counts as failed.
                // Any other text counts as success.
                InputReplyFailed = String.Compare(uiArgs.Details.ToString(), "Fail", StringComparison.OrdinalIgnoreCase) == 0;
                if (InputReplyFailed)
                {
                    // On failure the method returns before the observe branch. The flag is cleared
                    // so the next tick resends the read request.
                    UpdateAvailabilty(false);
                    HasReadInputData = false;
                    return;
                }

                // UpdateControlValue runs while HasReadInputData is still true, so it reads the
                // limits. The flag is cleared only after it returns.
                UpdateControlValue();
                HasReadInputData = false;
            }
            // This is a separate check rather than an else branch, but a read reply has already
            // returned or fallen through with a different Reason, so one reply is handled once.
            if (uiArgs.Reason == (int) ERequestType.ERequestTypeObserveAnalogInputData)
            {
                ObserveReplyFailed = String.Compare(uiArgs.Details.ToString(), "Fail", StringComparison.OrdinalIgnoreCase) == 0;
                if (ObserveReplyFailed)
                {
                    UpdateAvailabilty(false);
                    HasReadObserveData = false;
                    return;
                }

                UpdateControlValue();
                HasReadObserveData = false;
            }
        }

        /// <summary>
        /// Returns true only when the parameter description's value parses as an integer in
        /// Helper.CurrentCulture. On a COMException, value stays -1 and the method returns false.
        /// On a parse failure, TryParse leaves value at 0. Callers use value only on true.
        /// </summary>
        private bool TryGetParameter(EParameterIdentifier parameterId, EViewId viewId, out long value)
        {
            value = -1;
            try
            {
                var description = DtmAccess.DtmParameters.GetParameterDescription(1, viewId, parameterId);
                var deserializer = new XmlEntityDeserializer();
                return long.TryParse(deserializer.ReadControlDataInfo(description).Value, NumberStyles.Integer,
                    Helper.CurrentCulture, out value);
            }
            catch (COMException)
            {
            }
            return false;
        }

        private void UpdateControlValue()
        {
            long val;
            // A failed reply for either request keeps the page in Error until that request succeeds.
            bool allRead = !InputReplyFailed && !ObserveReplyFailed;

            // Read the input set points 
            long lowLowMeasurementLimit = 0;
            long lowMeasurementLimit = 0;
            long highMeasurementLimit = 0;
            long highHighMeasurementLimit = 0;
            // During reply handling this flag is set when the input reply is being processed or
            // the input request is still outstanding. Otherwise the four limits stay 0 and are not
            // read.
            if (HasReadInputData)
            {
                if (TryGetParameter(EParameterIdentifier.EParameterIdentifierLowLowMeasurementLimit,
                    EViewId.EViewIdAnalogInputsView, out val))
                {
                    // A successful read marks only this state available. A failed read does not
                    // mark it unavailable here; the closing UpdateAvailabilty(allRead) does that
                    // for all four.
                    LowLowViewModel.Available = true;
                    lowLowMeasurementLimit = val;
                }
                else
                    allRead = false;

                if (TryGetParameter(EParameterIdentifier.EParameterIdentifierLowMeasurementLimit,
                    EViewId.EViewIdAnalogInputsView, out val))
                {
                    LowViewModel.Available = true;
                    lowMeasurementLimit = val;
                }
                else
                    allRead = false;

                if (TryGetParameter(EParameterIdentifier.EParameterIdentifierHighMeasurementLimit,
                    EViewId.EViewIdAnalogInputsView, out val))
                {
                    HighViewModel.Available = true;
                    highMeasurementLimit = val;
                }
                else
                    allRead = false;
                if (TryGetParameter(EParameterIdentifier.EParameterIdentifierHighHighMeasurementLimit,
                    EViewId.EViewIdAnalogInputsView, out val))
                {
                    HighHighViewModel.Available = true;
                    highHighMeasurementLimit = val;
                }
                else
                    allRead = false;
            }

            // Read the observe value
            long observeValue = 0;
            // The observed value is read only when the observe flag is set. A failed read then
            // clears allRead, while an unset flag leaves allRead unchanged.
            if (HasReadObserveData && TryGetParameter(EParameterIdentifier.EParameterIdentifierAiScaledValue,
                EViewId.EViewIdObservePrimaryVariableView, out val))
            {
                observeValue = val;
            }
            else if (HasReadObserveData)
                allRead = false;

            // Update the alarm states
            if (HasReadInputData && HasReadObserveData && allRead)
            {
                // The alarms are set only when both flags are set and every read succeeded. For
                // example, with limits 4, 10, 90 and 95 and an observed value of 92, high-high
                // stays green and high turns red, because 92 is above 90 but not above 95.
                if (observeValue > highHighMeasurementLimit)
                {
                    HighHighViewModel.Value = DeviceStatus.RedOn.ToString();
                    HighViewModel.Value = DeviceStatus.RedOn.ToString();
                }
                else if (observeValue > highMeasurementLimit)
                {
                    HighHighViewModel.Value = DeviceStatus.GreenOn.ToString();
                    HighViewModel.Value = DeviceStatus.RedOn.ToString();
                }
                else
                {
                    HighHighViewModel.Value = DeviceStatus.GreenOn.ToString();
                    HighViewModel.Value = DeviceStatus.GreenOn.ToString();
                }

                // All comparisons are strict, so a value exactly equal to a limit stays green.
                // With the limits above, 10 leaves low green, 9 turns low red, and 3 turns both
                // low and low-low red.
                if (observeValue < lowLowMeasurementLimit)
                {
                    LowLowViewModel.Value = DeviceStatus.RedOn.ToString();
                    LowViewModel.Value = DeviceStatus.RedOn.ToString();
                }
                else if (observeValue < lowMeasurementLimit)
                {
                    LowLowViewModel.Value = DeviceStatus.GreenOn.ToString();
                    LowViewModel.Value = DeviceStatus.RedOn.ToString();
                }
                else
                {
                    LowLowViewModel.Value = DeviceStatus.GreenOn.ToString();
                    LowViewModel.Value = DeviceStatus.GreenOn.ToString();
                }
            }

            // Every state is marked available and the page goes back to Ok only when all reads
            // in this pass succeeded and no reply has failed.
            UpdateAvailabilty(allRead);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the handler stops DtmAccess from calling into this control after
                // disposal and from keeping it reachable through the event.
                DtmAccess.UpdateUi -= OnDtmAccessUpdateUi;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout code. UpdateTimer and toolTipController are created with components, so Dispose
        /// releases them. The four state controls are stacked 29 px apart from high-high at the top
        /// to low-low at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            gbStatus = new GroupBox();
            lowlowSate = new FdtStateControl();
            lowSate = new FdtStateControl();
            highSate = new FdtStateControl();
            highHighSate = new FdtStateControl();
            UpdateTimer = new Timer(components);
            toolTipController = new ToolTip(components);
            gbStatus.SuspendLayout();
            SuspendLayout();
            // 
            // gbStatus
            // 
            gbStatus.Controls.Add(lowlowSate);
            gbStatus.Controls.Add(lowSate);
            gbStatus.Controls.Add(highSate);
            gbStatus.Controls.Add(highHighSate);
            gbStatus.Location = new Point(15, 9);
            gbStatus.Name = "gbStatus";
            gbStatus.Padding = new Padding(15);
            gbStatus.Size = new Size(500, 159);
            gbStatus.TabIndex = 0;
            gbStatus.TabStop = false;
            // 
            // lowlowSate
            // 
            lowlowSate.ForeColor = SystemColors.ControlText;
            lowlowSate.LabelLines = 1;
            lowlowSate.Location = new Point(15, 112);
            lowlowSate.Name = "lowlowSate";
            lowlowSate.Size = new Size(121, 19);
            lowlowSate.TabIndex = 0;
            lowlowSate.Tooltip = null;
            // 
            // lowSate
            // 
            lowSate.ForeColor = SystemColors.ControlText;
            lowSate.LabelLines = 1;
            lowSate.Location = new Point(15, 83);
            lowSate.Name = "lowSate";
            lowSate.Size = new Size(121, 23);
            lowSate.TabIndex = 0;
            lowSate.Tooltip = null;
            // 
            // highSate
            // 
            highSate.ForeColor = SystemColors.ControlText;
            highSate.LabelLines = 1;
            highSate.Location = new Point(15, 54);
            highSate.Name = "highSate";
            highSate.Size = new Size(121, 23);
            highSate.TabIndex = 0;
            highSate.Tooltip = null;
            // 
            // highHighSate
            // 
            highHighSate.ForeColor = SystemColors.ControlText;
            highHighSate.LabelLines = 1;
            highHighSate.Location = new Point(15, 25);
            highHighSate.Name = "highHighSate";
            highHighSate.Size = new Size(121, 23);
            highHighSate.TabIndex = 0;
            highHighSate.Tooltip = null;
            // 
            // ProcessAlarmsUi
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(gbStatus);
            Name = "ProcessAlarmsUi";
            Padding = new Padding(15);
            Size = new Size(533, 186);
            gbStatus.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
