/*
 * Shows and edits the input, display and alarm-limit parameters of a DTM device in a WinForms
 * page, in either online or offline mode. The constructor binds each control to a view model from
 * InputParameterViewModelManager, and that manager's PropertyChanged events drive validation,
 * dependent controls and the terminal picture. Data moves in two directions. ReloadData reads
 * parameters from DtmAccess.DtmParameters into the view models, and ApplyChanges writes the
 * modified view models back. Scaled values are divided by MULTIPLIED_UNIT on the way in and
 * multiplied by it on the way out. Online, a load is first requested from the DTM and only read
 * once an UpdateUi notification reports success. The flags UpdatingFromDtm, DataAlreadyLoaded,
 * IsPendingUpdateModelRequest and WriteFailed carry that state between the handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Act20cParameterUI.Controls;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.XmlEntities;
using Act20cParameterUI.FdtActiveX;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace Act20cParameterUI.UiParameterInput
{
    /// <summary>
    /// Page hosted through IParameterView and also passed as IApplicationView to every parameter
    /// control, so the controls can route tooltips back through SetTooltip.
    /// </summary>
    internal class InputParameterUi : UserControl, IParameterView, IApplicationView            
    {
        
        /// <summary>
        /// Owns all view models of the page; created once in the constructor with the same scale
        /// factor this class uses for reads and writes.
        /// </summary>
        private readonly InputParameterViewModelManager ViewModelManager;        
        private readonly TextResources TextResources;     
        /// <summary>
        /// Fixed at construction; picks the online or offline data set for every DTM call through
        /// UOnline and decides whether UpdateUi is subscribed.
        /// </summary>
        private readonly bool IsOnline;
        private readonly DtmAccess DtmAccess;      
        /// <summary>
        /// True only while ReloadData(uint) pushes DTM values into the view models, so value-change
        /// handlers skip user-level validation and dependence logic knows the change came from the
        /// device.
        /// </summary>
        private bool UpdatingFromDtm;
        /// <summary>
        /// Backing field of PageState; write through the property so that PageStateChanged and
        /// SetStateAvailable follow every change.
        /// </summary>
        private ParameterState pageState;
        /// <summary>
        /// Scale between device units and shown units, e.g. a device value of 4000 shows as 4 and a
        /// typed 20 is written as 20000.
        /// </summary>
        private const int MULTIPLIED_UNIT = 1000;
        /// <summary>
        /// Set after the first load by Activate; cleared when the DTM reports new data or a mode
        /// change, so the next Activate or reload refreshes the page; also gates UpdatePageState
        /// and validation.
        /// </summary>
        private bool DataAlreadyLoaded;
        /// <summary>
        /// Set while an online configuration update request is waiting for its UpdateUi answer;
        /// cleared only when that answer reports success.
        /// </summary>
        private bool IsPendingUpdateModelRequest;
        /// <summary>
        /// Reset before each view model is written in ApplyChanges and set by TrySetParameter on a
        /// COM error, so one failed write keeps that view model modified.
        /// </summary>
        private bool WriteFailed;

        private IContainer components;
        private ToolTip toolTipController;
        private GroupBox gbTerminalConnections;
        private FdtCustomComboBoxControl fdtListboxInputType;
        private GroupBox gbLimits;
        private ActivePassivePictureBox picBoxTerminalsInput;
        private GroupBox gbAnalogInput;
        private FdtCustomComboBoxControl fdtListboxRange;
        private FdtCustomTextControl fdtTextUserDefinedLow;
        private GroupBox gbPropertiesLowLow;
        private FdtCustomTextControl ctcOffDelayLowLow;
        private FdtCustomTextControl ctcOnDelayLowLow;
        private FdtCustomTextControl ctcHysteresisLowLow;
        private FdtCustomTextControl ctcLimitLowLow;
        private GroupBox gbPropertiesLow;
        private FdtCustomTextControl ctcOffDelayLow;
        private FdtCustomTextControl ctcOnDelayLow;
        private FdtCustomTextControl ctcHysteresisLow;
        private FdtCustomTextControl ctcLimitLow;
        private GroupBox gbPropertiesHighHigh;
        private FdtCustomTextControl ctcOffDelayHighHigh;
        private FdtCustomTextControl ctcOnDelayHighHigh;
        private FdtCustomTextControl ctcHysteresisHighHigh;
        private FdtCustomTextControl ctcLimitHighHigh;
        private GroupBox gbPropertiesHigh;
        private FdtCustomTextControl ctcOffDelayHigh;
        private FdtCustomTextControl ctcOnDelayHigh;
        private FdtCustomTextControl ctcHysteresisHigh;
        private FdtCustomTextControl ctcLimitHigh;
        private FdtStaticTextControl fdtStaticTextUserDefined;
        private FdtCustomTextControl fdtTextUserDefinedHigh;
        private GroupBox gbDisplay;
        private FdtCustomComboBoxControl fdtListboxDisplayUnit;
        private FdtCustomTextControl ctcDisplayUpperRange;
        private FdtCustomTextControl ctcDisplayLowerRange;
        private FdtCustomComboBoxControl fdtListboxDiplayFormat;
        private FdtCustomComboBoxControl fdtListBox2ndDisplayUnit;
         
        /// <summary>
        /// Order matters: the designer controls must exist before tooltips, units and labels are
        /// set, TextResources must be assigned before SetLabels and the view model manager, and
        /// events are connected last so nothing fires into half-built state.
        /// </summary>
        public InputParameterUi(DtmAccess dtmAccess, bool isOnline)
        {
            InitializeComponent();          
            IsOnline = isOnline;
            DtmAccess = dtmAccess;
            TextResources = dtmAccess.TextResources;             
            SetControlsTooltip();
            EnableUnits();
            SetLabels();
            ViewModelManager = new InputParameterViewModelManager(TextResources, MULTIPLIED_UNIT);
            AttachViewModels(ViewModelManager.ViewModels);                    
            DataAlreadyLoaded = false;
            ConnectToEvents(true, ViewModelManager);
        }

        /// <summary>
        /// Set the appropriate <see cref="IApplicationView"/> (this view) for all the individual web control inside this form.
        /// This allows a DTM adapter to set the control enable state or tooltip in a generic way.
        /// </summary>
        private void SetControlsTooltip()
        {
            // Registers this view on each editable control; fdtStaticTextUserDefined is bound to a
            // view model but not registered here.
            fdtListboxInputType.SetApplicationView(this);
            fdtListboxRange.SetApplicationView(this);
            fdtTextUserDefinedLow.SetApplicationView(this);
            fdtTextUserDefinedHigh.SetApplicationView(this);
            fdtListboxDisplayUnit.SetApplicationView(this);
            fdtListBox2ndDisplayUnit.SetApplicationView(this);
            fdtListboxDiplayFormat.SetApplicationView(this);
            ctcDisplayLowerRange.SetApplicationView(this);
            ctcDisplayUpperRange.SetApplicationView(this);
            ctcLimitLowLow.SetApplicationView(this);
            ctcLimitLow.SetApplicationView(this);
            ctcLimitHigh.SetApplicationView(this);
            ctcLimitHighHigh.SetApplicationView(this);
            ctcHysteresisLowLow.SetApplicationView(this);
            ctcHysteresisLow.SetApplicationView(this);
            ctcHysteresisHigh.SetApplicationView(this);
            ctcHysteresisHighHigh.SetApplicationView(this);
            ctcOnDelayLowLow.SetApplicationView(this);
            ctcOnDelayLow.SetApplicationView(this);
            ctcOnDelayHigh.SetApplicationView(this);
            ctcOnDelayHighHigh.SetApplicationView(this);
            ctcOffDelayLowLow.SetApplicationView(this);
            ctcOffDelayLow.SetApplicationView(this);
            ctcOffDelayHigh.SetApplicationView(this);
            ctcOffDelayHighHigh.SetApplicationView(this);
        }
        
        /// <summary>
        /// Copies the delegate to a local before the null check so a handler removed between check
        /// and call cannot cause a null invocation.
        /// </summary>
        private void SendPageStateChanged()
        {
            var handler = PageStateChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Flag passed as the uint online argument of every DTM get and set call: 1 when online, 0
        /// when offline.
        /// </summary>
        private uint UOnline
        {
            get
            {
                return IsOnline ? 1u : 0u;
            }
        }
                
        /// <summary>
        /// Runs after InitializeComponent, so it overrides the designer's UnitVisible = false on
        /// the two display range controls.
        /// </summary>
        private void EnableUnits()
        {
            fdtTextUserDefinedLow.UnitVisible = true;
            fdtTextUserDefinedHigh.UnitVisible = true;
            ctcDisplayLowerRange.UnitVisible = true;
            ctcDisplayUpperRange.UnitVisible = true;
            ctcLimitLowLow.UnitVisible = true;
            ctcLimitLow.UnitVisible = true;
            ctcLimitHigh.UnitVisible = true;
            ctcLimitHighHigh.UnitVisible = true;
            ctcHysteresisLowLow.UnitVisible = true;
            ctcHysteresisLow.UnitVisible = true;
            ctcHysteresisHigh.UnitVisible = true;
            ctcHysteresisHighHigh.UnitVisible = true;
            ctcOnDelayLowLow.UnitVisible = true;
            ctcOnDelayLow.UnitVisible = true;
            ctcOnDelayHigh.UnitVisible = true;
            ctcOnDelayHighHigh.UnitVisible = true;
            ctcOffDelayLowLow.UnitVisible = true;
            ctcOffDelayLow.UnitVisible = true;
            ctcOffDelayHigh.UnitVisible = true;
            ctcOffDelayHighHigh.UnitVisible = true;
        }

        /// <summary>
        /// Sets the labels to the control.
        /// </summary>
        private void SetLabels()
        {
            // Replaces the designer's placeholder captions with translated texts; the individual
            // parameter controls get their labels from their view models instead.
            gbAnalogInput.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_INPUT_ANALOG_INPUT");
            gbDisplay.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_INPUT_DISPLAY");            
            gbLimits.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_INPUT_LIMITS");
            gbPropertiesLowLow.Text = TextResources.TranslateText("UI_GROUP_BOX_LOWLOW_PROPERTIES");
            gbPropertiesLow.Text = TextResources.TranslateText("UI_GROUP_BOX_LOW_PROPERTIES");
            gbPropertiesHigh.Text = TextResources.TranslateText("UI_GROUP_BOX_HIGH_PROPERTIES");
            gbPropertiesHighHigh.Text = TextResources.TranslateText("UI_GROUP_BOX_HIGHHIGH_PROPERTIES");
            gbTerminalConnections.Text = TextResources.TranslateText("UI_GROUP_BOX_ANALOG_INPUT_TERMINAL_CONNECTIONS");
        }

        /// <summary>
        /// Attach the controls to its specific view model.
        /// </summary>
        private void AttachViewModels(InputParameterViewModelHelper manager)
        {
            // Each control is tied to one view model, and the view model's Tag later selects the
            // DTM parameter written in TrySetControlsValueToDtm, so a wrong pairing here writes
            // the wrong parameter.
            fdtListboxInputType.AttachViewModelElement(manager.InputTypeViewModel);
            fdtListboxRange.AttachViewModelElement(manager.RangeViewModel);

            fdtStaticTextUserDefined.AttachViewModelElement(manager.UserDefinedViewModel);
            fdtTextUserDefinedLow.AttachViewModelElement(manager.UserDefinedLowViewModel);
            fdtTextUserDefinedHigh.AttachViewModelElement(manager.UserDefinedHighViewModel);

            fdtListboxDisplayUnit.AttachViewModelElement(manager.DisplayUnitViewModel);
            fdtListBox2ndDisplayUnit.AttachViewModelElement(manager.Display2ndUnitViewModel);                    
            fdtListboxDiplayFormat.AttachViewModelElement(manager.DisplayFormatViewModel);
            ctcDisplayLowerRange.AttachViewModelElement(manager.DisplayLowerRangeViewModel);
            ctcDisplayUpperRange.AttachViewModelElement(manager.DisplayUpperRangeViewModel);

            ctcLimitLowLow.AttachViewModelElement(manager.LowLowViewModel);
            ctcHysteresisLowLow.AttachViewModelElement(manager.LowLowHysteresisViewModel);
            ctcOnDelayLowLow.AttachViewModelElement(manager.LowLowOnDelayViewModel);
            ctcOffDelayLowLow.AttachViewModelElement(manager.LowLowOffDelayViewModel);

            ctcLimitLow.AttachViewModelElement(manager.LowViewModel);
            ctcHysteresisLow.AttachViewModelElement(manager.LowHysteresisViewModel);
            ctcOnDelayLow.AttachViewModelElement(manager.LowOnDelayViewModel);
            ctcOffDelayLow.AttachViewModelElement(manager.LowOffDelayViewModel);

            ctcLimitHigh.AttachViewModelElement(manager.HighViewModel);
            ctcHysteresisHigh.AttachViewModelElement(manager.HighHysteresisViewModel);
            ctcOnDelayHigh.AttachViewModelElement(manager.HighOnDelayViewModel);
            ctcOffDelayHigh.AttachViewModelElement(manager.HighOffDelayViewModel);

            ctcLimitHighHigh.AttachViewModelElement(manager.HighHighViewModel);
            ctcHysteresisHighHigh.AttachViewModelElement(manager.HighHighHysteresisViewModel);
            ctcOnDelayHighHigh.AttachViewModelElement(manager.HighHighOnDelayViewModel);
            ctcOffDelayHighHigh.AttachViewModelElement(manager.HighHighOffDelayViewModel);
        }

        /// <summary>
        /// Attach control event handler in order to respond on user change and the model changes.
        /// Also attach online/offline events.
        /// </summary>
        private void ConnectToEvents(bool isConnect, InputParameterViewModelManager manager)
        {
            // The manager wires its own view models together first, and then this page listens for
            // their Value and DependenceValidating changes.
            manager.ConnectInternallyToEvents(isConnect);
            manager.PropertyChanged += HandleControlPropertyChanged;

            // UpdateUi is only needed online, where loads complete asynchronously; Dispose removes
            // the handler under the same IsOnline condition.
            if (IsOnline)
            {
                if (isConnect)
                {
                    DtmAccess.UpdateUi += OnDtmAccessUpdateUi;                    
                }
                else
                {
                    DtmAccess.UpdateUi -= OnDtmAccessUpdateUi;
                }
            }
            // Clicking on empty page area moves focus to the first text box, see OnViewClick.
            Click += OnViewClick;
        }

        /// <summary>
        /// Raised by the PageState setter only when the state actually changes.
        /// </summary>
        public event EventHandler<EventArgs> PageStateChanged;

        public enum DISPLAY_UNIT
        {
            None = 0,
            Bar = 1,
            MBar = 2,
            Psi = 3,
            Grad_C = 4,
            Grad_F = 5,
            LPerS = 6,
            LPerM = 7,
            LPerH = 8,
            Liter = 9,
            QuM = 10,
            Kg = 11,
            Tonne = 12
        }

        /// <summary>
        /// The numbers of these members are sent to the DTM as decimal strings of the character
        /// code, not as the characters themselves.
        /// </summary>
        public enum INPUT_TYPE : uint
        {
            Current = (uint)'0',
            Voltage = (uint)' '            
        }

        /// <summary>
        /// Chooses the online or offline navigation caption from the fixed IsOnline flag.
        /// </summary>
        public string NavigationText
        {
            get
            {
                if (IsOnline) 
                    return TextResources.TranslateText(
                        "UI_TEXT_NAVIGATION_AREA_PARAMS_ONLINE_INPUT"); 
                else 
                    return TextResources.TranslateText(
                        "UI_TEXT_NAVIGATION_AREA_PARAMS_OFFLINE_INPUT");
            }
        }

        public UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// Setting the same state again does nothing; a real change notifies listeners and marks
        /// the view models as unavailable only for LoadError.
        /// </summary>
        public ParameterState PageState
        {
            get
            {
                return pageState;
            }
            private set
            {
                if (pageState != value)
                {
                    pageState = value;
                    SendPageStateChanged();
                    ViewModelManager.SetStateAvailable(pageState != ParameterState.LoadError);
                }              
            }
        }

        /// <summary>
        /// Covers every editable control; the static user-defined text is left as it is.
        /// </summary>
        public void EnableView(bool isEnable)
        {
            fdtListboxInputType.Enabled = isEnable;
            fdtListboxRange.Enabled = isEnable;
            fdtTextUserDefinedLow.Enabled = isEnable;
            fdtTextUserDefinedHigh.Enabled = isEnable;
            fdtListboxDisplayUnit.Enabled = isEnable;
            fdtListBox2ndDisplayUnit.Enabled = isEnable;
            fdtListboxDiplayFormat.Enabled = isEnable;
            ctcDisplayLowerRange.Enabled = isEnable;
            ctcDisplayUpperRange.Enabled = isEnable;
            ctcLimitHigh.Enabled = isEnable;
            ctcLimitHighHigh.Enabled = isEnable;
            ctcLimitLow.Enabled = isEnable;
            ctcLimitLowLow.Enabled = isEnable;
            ctcHysteresisHigh.Enabled = isEnable;
            ctcHysteresisHighHigh.Enabled = isEnable;
            ctcHysteresisLow.Enabled = isEnable;
            ctcHysteresisLowLow.Enabled = isEnable;
            ctcOffDelayHigh.Enabled = isEnable;
            ctcOffDelayHighHigh.Enabled = isEnable;
            ctcOffDelayLow.Enabled = isEnable;
            ctcOffDelayLowLow.Enabled = isEnable;
            ctcOnDelayHigh.Enabled = isEnable;
            ctcOnDelayHighHigh.Enabled = isEnable;
            ctcOnDelayLow.Enabled = isEnable;
            ctcOnDelayLowLow.Enabled = isEnable;
        }

        /// <summary>
        /// Loads only once per DataAlreadyLoaded cycle; online, the flag is set right after the
        /// request is sent, before the DTM answers.
        /// </summary>
        public void Activate()
        {
            if (!DataAlreadyLoaded)
            {
                ReloadData();
                DataAlreadyLoaded = true;
            }
        }

        public void Deactivate()
        { 
        }

        /// <summary>
        /// Request to reload data from the device.
        /// </summary>
        public void ReloadData()
        {
            if (IsOnline)
            {
                PageState = ParameterState.LoadError;
                IsPendingUpdateModelRequest = true;
                DtmAccess.DtmParameters.UpdateModelRequest(ACT20CInterfacesLib.ERequestType.eRtConfigurationDataUpdate);
            }
            else
            {
                ReloadData(UOnline);
            }
        }

        /// <summary>
        /// Writes all modified values to the DTM and publishes offline changes to the frame.
        /// </summary>
        public void ApplyChanges()
        {
            // Modified is cleared only when the DTM accepted every write for the view model.
            // A rejected write leaves it modified.
            var modifiedViewModels = ViewModelManager.GetModifiedViewModels();
            foreach (var modifiedViewModel in modifiedViewModels)
            {
                WriteFailed = false;
                TrySetControlsValueToDtm(modifiedViewModel);
                if (!WriteFailed)
                    modifiedViewModel.Modified = false;
            }
            // Offline edits are pushed to the frame only when something was written; online writes
            // go straight to the device.
            if (modifiedViewModels.Count > 0 && !IsOnline)
            {
                DtmAccess.DtmParameters.PublishChangesOfOfflineModelToFrame();
            }
            // Runs even when writes failed, so page state is recomputed afterwards from the view
            // models that are still modified.
            ViewModelManager.ApplyToWorkingData();
            UpdatePageState();
        }

        /// <summary>
        /// Handles three kinds of notification independently; one event can match more than one
        /// branch.
        /// </summary>
        private void OnDtmAccessUpdateUi(object sender, UpdateUiEventArgs args)
        {
            var updateUiArgs = args.UpdateUiArgs;
            // Reason 5000 matters only while a request from ReloadData is pending; a
            // case-insensitive "Success" ends the wait and reads the online values, and anything
            // else keeps LoadError and the pending flag.
            if (IsPendingUpdateModelRequest && updateUiArgs.Reason == 5000)
            {
                if (string.Compare(updateUiArgs.Details.ToString(), "Success", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    PageState = ParameterState.Neutral;
                    IsPendingUpdateModelRequest = false;
                    ReloadData(UOnline);
                }
                else
                {
                    PageState = ParameterState.LoadError;
                }
            }

            // Reasons 8000 and 8002 force a full reload online, but only when Details is a string
            // exactly equal to "Success", which is case-sensitive unlike the check above.
            if (args.UpdateUiArgs.Reason == 8000 || args.UpdateUiArgs.Reason == 8002)
            {
                if (IsOnline && args.UpdateUiArgs.Details as string == "Success")
                {
                    DataAlreadyLoaded = false;
                    ReloadData();
                }
            }

            // A definite mismatch between the DTM's online state and this page's mode only clears
            // DataAlreadyLoaded, so the reload happens at the next Activate; an unknown state
            // (null) changes nothing.
            if (args.UpdateUiArgs.Reason == Constants.UpdateReason.DtmStatusChanged)
            {
                var isDtmOnline = Helper.IsDtmOnline(args.UpdateUiArgs.Details.ToString());
                if (isDtmOnline.HasValue && IsOnline != isDtmOnline.Value)
                {
                    DataAlreadyLoaded = false;
                }
            }
        }

        /// <summary>
        /// Reloads data from DTM to the UI according to a specific <see cref="UOnline"/> state.
        /// </summary>
        private void ReloadData(uint online)
        {  
            // Held true for the whole read so value-change handlers skip user validation; it is
            // cleared only after ValidateRelativeControls.
            UpdatingFromDtm = true;
            PageState = ParameterState.Neutral;

            double value;
            // A parameter that cannot be read or parsed is skipped, and its view model keeps its
            // previous value.
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_INPUT_TYPE, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.InputType, value);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_ACTIVE_PASSIVE_MODE, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.ActivePassiveMode, value);
                        
            // Device values are scaled, e.g. a user-defined low of 4000 becomes 4.
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_USER_DEFINED_LOW, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.UserDefinedLow, 
                    value / MULTIPLIED_UNIT);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_USER_DEFINED_HIGH, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.UserDefinedHigh, 
                    value / MULTIPLIED_UNIT);                                                            

            ViewModelManager.UpdateRangDependence(UpdatingFromDtm);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_DISPLAY_UNIT, out value))
            {
                // Display unit, second unit and format pass through CorrectParameterValue with 0
                // as the fallback before they select a list entry.
                value = InputParameterViewModelHelper.CorrectParameterValue(
                    ACT20CInterfacesLib.EParameterIdentifier.P_DISPLAY_UNIT, value, 0d);
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.DisplayUnit, value);
            }
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_DISPLAY_2ND_UNIT, out value))
            {
                value = InputParameterViewModelHelper.CorrectParameterValue(
                    ACT20CInterfacesLib.EParameterIdentifier.P_DISPLAY_2ND_UNIT, value, 0d);
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.Display2ndUnit, value);
            }
            
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_DISPLAY_FORMAT, out value))
            {
                value = InputParameterViewModelHelper.CorrectParameterValue(
                    ACT20CInterfacesLib.EParameterIdentifier.P_DISPLAY_FORMAT, value, 0d);
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.DisplayFormat, value);
            }

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_DISPLAY_LOWER_LIMIT, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.DisplayLowerLimit, 
                    value / MULTIPLIED_UNIT);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_DISPLAY_UPPER_LIMIT, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.DisplayUpperLimit, 
                    value / MULTIPLIED_UNIT);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_LOWLOW, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.LowLow, 
                    value / MULTIPLIED_UNIT);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_LOW, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.Low, 
                    value / MULTIPLIED_UNIT);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_HIGH, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.High, 
                    value / MULTIPLIED_UNIT);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_HIGHHIGH, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.HighHigh, 
                    value / MULTIPLIED_UNIT);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_LOWLOW_HISTERESIS, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.LowLowHysteresis, 
                    value / MULTIPLIED_UNIT);
            // On- and off-delays are used as read, without the MULTIPLIED_UNIT scaling applied to
            // limits and hysteresis.
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_LOWLOW_OFF_DELAY, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.LowLowOffDelay, value);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_LOWLOW_ON_DELAY, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.LowLowOnDelay, value);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_LOW_HISTERESIS, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.LowHysteresis, 
                    value / MULTIPLIED_UNIT);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_LOW_OFF_DELAY, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.LowOffDelay, value);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_LOW_ON_DELAY, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.LowOnDelay, value);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_HIGH_HISTERESIS, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.HighHysteresis, 
                    value / MULTIPLIED_UNIT);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_HIGH_OFF_DELAY, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.HighOffDelay, value);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_HIGH_ON_DELAY, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.HighOnDelay, value);

            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_HIGHHIGH_HISTERESIS, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.HighHighHysteresis, 
                    value / MULTIPLIED_UNIT);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_HIGHHIGH_OFF_DELAY, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.HighHighOffDelay, value);
            if (TryGetParameter(online, ACT20CInterfacesLib.EParameterIdentifier.P_HIGHHIGH_ON_DELAY, out value))
                ViewModelManager.SetValue(InputParameterViewModelManager.ControlTag.HighHighOnDelay, value);

            // Cross-checks between related values run once, after all values are in place, instead
            // of after each single value.
            ViewModelManager.ValidateRelativeControls();
            UpdatingFromDtm = false;
            // On the first load from Activate, DataAlreadyLoaded is still false here, so only the
            // Neutral state set above remains.
            UpdatePageState();
        }

        /// <summary>
        /// Update page state. If one view model is invalid then the page is invalid too.
        /// </summary>
        private void UpdatePageState()
        {
            // Before the first load finishes, view model states are incomplete, so the page state
            // is left unchanged.
            if (!DataAlreadyLoaded)
                return;
            PageState = ViewModelManager.GetState();
        }

        /// <summary>
        /// Only changes raised by ParameterControlViewModel instances and only the Value and
        /// DependenceValidating properties are handled; all others are ignored.
        /// </summary>
        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            var parameterControlViewModel = sender as ParameterControlViewModel;
            if (parameterControlViewModel == null)
                return;

            if (args.PropertyName == "Value")
            {
                OnControlValueChanged(parameterControlViewModel);                
                UpdatePageState();
            }
            else if (args.PropertyName == "DependenceValidating")
            {
                // Passes UpdatingFromDtm so the manager can tell a device-driven dependence change
                // from a user edit.
                ViewModelManager.OnControlDependenceValidating(
                    parameterControlViewModel, UpdatingFromDtm);

                UpdatePageState();                
            }
        }

        /// <summary>
        /// Handles the value changed event for the view model.
        /// </summary>
        private void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            var viewModel = parameterControlViewModel as 
                TypedParameterControlViewModel<string>;

            // Only string-typed view models take part in dependencies and validation.
            if (viewModel == null)
                return;

            ViewModelManager.OnDependenceControlsChanged(viewModel);

            SetTerminalPicture(ViewModelManager.IsVoltage);
            if (UpdatingFromDtm || !DataAlreadyLoaded)
                return;

            ViewModelManager.ValidateViewModel(viewModel);
        }

        /// <summary>
        /// Voltage input wins over the active/passive mode; otherwise an ActiveModelValue of 1
        /// selects the active current picture, and any other value selects the passive one, whose
        /// caption is drawn 10 pixels lower.
        /// </summary>
        private void SetTerminalPicture(bool isVoltage)
        {
            if (isVoltage)
            {
                picBoxTerminalsInput.ImageText = " ";
                picBoxTerminalsInput.TextLocation = new Point(245, 120);
                picBoxTerminalsInput.Image = Act20cParameterUI.Properties.
                    Resources.Terminal_Ground_Input_Voltage;
            }
            else if (ViewModelManager.ActiveModelValue == 1)
            {
                picBoxTerminalsInput.ImageText = TextResources.TranslateText("UI_ANALOG_INPUT_ACTIVE");
                picBoxTerminalsInput.TextLocation = new Point(245, 120);
                picBoxTerminalsInput.Image = Act20cParameterUI.Properties.
                    Resources.Terminal_Ground_Input_Current_Active;
            }
            else
            {
                picBoxTerminalsInput.ImageText = TextResources.TranslateText("UI_ANALOG_INPUT_PASSIVE");
                picBoxTerminalsInput.TextLocation = new Point(245, 130);
                picBoxTerminalsInput.Image = Act20cParameterUI.Properties.
                    Resources.Terminal_Ground_Input_Current_Passive;
            }
        }

        /// <summary>
        /// TrySetParameter writes a parameter with a new value to the DTM device. 
        /// </summary>
        private void TrySetControlsValueToDtm(ParameterControlViewModel parameterControlViewModel)
        {
            var viewModel = parameterControlViewModel as TypedParameterControlViewModel<string>;
            if (viewModel == null)
                return;

            var tag = (InputParameterViewModelManager.ControlTag)
                Enum.Parse(typeof(InputParameterViewModelManager.ControlTag), viewModel.Tag);

            switch (tag)
            {
                case InputParameterViewModelManager.ControlTag.InputType:
                    // The control value is compared with the decimal string of the Current code;
                    // any other value, including an empty one, is stored and written as Voltage.
                    if (viewModel.Value.Equals(Convert.ToString((int)INPUT_TYPE.Current, CultureInfo.InvariantCulture)))
                        ViewModelManager.InputTypeValue = (int)INPUT_TYPE.Current;
                    else
                        ViewModelManager.InputTypeValue = 
                            (int)INPUT_TYPE.Voltage;
                    TrySetParameter(UOnline, ACT20CInterfacesLib.EParameterIdentifier.P_INPUT_TYPE,
                        Convert.ToString(ViewModelManager.InputTypeValue, CultureInfo.InvariantCulture));
                    break;
                case InputParameterViewModelManager.ControlTag.Range:
                    // A range selection writes the manager's current low and high limits scaled by
                    // 1000, e.g. 4 and 20 become 4000 and 20000, formatted with
                    // Helper.CurrentCulture, and then the active/passive mode.
                    var lower = ViewModelManager.LimitLow * MULTIPLIED_UNIT;   
                    var upper = ViewModelManager.LimitHigh * MULTIPLIED_UNIT;

                    TrySetParameter(UOnline, ACT20CInterfacesLib.EParameterIdentifier.P_USER_DEFINED_LOW,
                      Convert.ToString(lower, Helper.CurrentCulture));
                    TrySetParameter(UOnline, ACT20CInterfacesLib.EParameterIdentifier.P_USER_DEFINED_HIGH,
                      Convert.ToString(upper, Helper.CurrentCulture));
                    TrySetParameter(UOnline, ACT20CInterfacesLib.EParameterIdentifier.P_ACTIVE_PASSIVE_MODE,
                        Convert.ToString(ViewModelManager.ActiveModelValue, 
                        CultureInfo.InvariantCulture));
                    break;
                case InputParameterViewModelManager.ControlTag.UserDefinedLow:
                case InputParameterViewModelManager.ControlTag.UserDefinedHigh:
                case InputParameterViewModelManager.ControlTag.DisplayLowerLimit:
                case InputParameterViewModelManager.ControlTag.DisplayUpperLimit:
                case InputParameterViewModelManager.ControlTag.LowLow:
                case InputParameterViewModelManager.ControlTag.Low:
                case InputParameterViewModelManager.ControlTag.High:
                case InputParameterViewModelManager.ControlTag.HighHigh:
                case InputParameterViewModelManager.ControlTag.LowLowHysteresis:                
                case InputParameterViewModelManager.ControlTag.LowHysteresis:
                case InputParameterViewModelManager.ControlTag.HighHysteresis:
                case InputParameterViewModelManager.ControlTag.HighHighHysteresis:                
                    // Text is parsed with Helper.CurrentCulture, scaled, and sent with invariant
                    // culture, e.g. "2.5" in an invariant-like culture becomes "2500"; a
                    // non-numeric text throws a FormatException here.
                    var val = Convert.ToDouble(viewModel.Value, Helper.CurrentCulture) * MULTIPLIED_UNIT;
                    // The ControlTag's numeric value is cast straight to EParameterIdentifier, so
                    // for these tags the two enums must share the same numbers.
                    TrySetParameter(UOnline,(ACT20CInterfacesLib.EParameterIdentifier) 
                        Enum.Parse(typeof(InputParameterViewModelManager.ControlTag), viewModel.Tag),
                      Convert.ToString(val, CultureInfo.InvariantCulture));
                    break;                    
                default:
                    // All remaining tags, such as delays, display unit and format, are written
                    // with the view model text unchanged and use the same numeric cast of the tag.
                    TrySetParameter(UOnline, (ACT20CInterfacesLib.EParameterIdentifier)
                        Enum.Parse(typeof(InputParameterViewModelManager.ControlTag), viewModel.Tag), viewModel.Value);
                    break;
            }           
        }

        /// <summary>
        /// The value is passed by ref as the DTM interface requires; only COMException is caught
        /// and turned into WriteFailed, and any other exception reaches the caller.
        /// </summary>
        private void TrySetParameter(uint isOnline, ACT20CInterfacesLib.EParameterIdentifier parameterId, string value)
        {
            try
            {
                DtmAccess.DtmParameters.SetParameterEngineeringValue(isOnline,
                    ACT20CInterfacesLib.EViewId.eViewIdParameterView, parameterId, ref value);
            }
            catch (COMException)
            {
                WriteFailed = true;
            }
        }

        /// <summary>
        /// TryGetParameter reads a current parameter value from DTM device. 
        /// Returns negative value when a COM-exception occurs.
        /// </summary>
        private bool TryGetParameter(uint online, ACT20CInterfacesLib.EParameterIdentifier parameterId, out double value)
        {
            // If the COM call fails, value stays -1; if the text does not parse, Double.TryParse
            // leaves it at 0; the caller only uses it when true is returned.
            value = -1;
            try
            {
                // The DTM returns an XML description, and only its Value field is parsed,
                // accepting exponent and thousands separators in Helper.CurrentCulture.
                var stringValue = DtmAccess.DtmParameters.GetParameterDescription(online,
                    ACT20CInterfacesLib.EViewId.eViewIdParameterView, parameterId);

                var deserializer = new XmlEntityDeserializer();
                var controlDataInfo = deserializer.ReadControlDataInfo(stringValue);

                if (Double.TryParse(controlDataInfo.Value,
                                   NumberStyles.Float | NumberStyles.AllowThousands,
                                   Helper.CurrentCulture,
                                   out value))
                {
                    return true;
                }
            }
            catch (COMException)
            {                
            }
            return false;
        }

        /// <summary>
        /// Just to achieve a focus behavior, if the user clicks at any point on the form.
        /// Focuses first text box.
        /// </summary>
        private void OnViewClick(object sender, EventArgs args)
        {
            fdtTextUserDefinedLow.Focus();
        }

        /// <summary>
        /// The default width is returned unchanged, so the parameter controls keep their own label
        /// sizes.
        /// </summary>
        public int GetLabelWidth(int defaultWidth)
        {
            return defaultWidth;
        }

        /// <summary>
        /// Called by the controls registered in SetControlsTooltip; all tooltips share one ToolTip
        /// owned by components, so disposing components disposes it as well.
        /// </summary>
        public void SetTooltip(Control control, String caption)
        {
            toolTipController.SetToolTip(control, caption);
        }

        /// <summary>
        /// Unsubscribes from DtmAccess under the same IsOnline condition used when subscribing, so
        /// a disposed page no longer receives UpdateUi calls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && IsOnline)
            {
                DtmAccess.UpdateUi -= OnDtmAccessUpdateUi;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree and fixed layout; it must run before any other setup in the
        /// constructor, because every later step uses these controls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            toolTipController = new ToolTip(components);
            gbTerminalConnections = new GroupBox();
            picBoxTerminalsInput = new ActivePassivePictureBox();
            fdtListboxInputType = new FdtCustomComboBoxControl();
            gbLimits = new GroupBox();
            gbPropertiesHighHigh = new GroupBox();
            ctcOffDelayHighHigh = new FdtCustomTextControl();
            ctcOnDelayHighHigh = new FdtCustomTextControl();
            ctcHysteresisHighHigh = new FdtCustomTextControl();
            gbPropertiesLow = new GroupBox();
            ctcOffDelayLow = new FdtCustomTextControl();
            ctcOnDelayLow = new FdtCustomTextControl();
            ctcHysteresisLow = new FdtCustomTextControl();
            ctcLimitHighHigh = new FdtCustomTextControl();
            ctcLimitLow = new FdtCustomTextControl();
            gbPropertiesHigh = new GroupBox();
            ctcOffDelayHigh = new FdtCustomTextControl();
            ctcOnDelayHigh = new FdtCustomTextControl();
            ctcHysteresisHigh = new FdtCustomTextControl();
            ctcLimitHigh = new FdtCustomTextControl();
            gbPropertiesLowLow = new GroupBox();
            ctcOffDelayLowLow = new FdtCustomTextControl();
            ctcOnDelayLowLow = new FdtCustomTextControl();
            ctcHysteresisLowLow = new FdtCustomTextControl();
            ctcLimitLowLow = new FdtCustomTextControl();
            gbAnalogInput = new GroupBox();
            fdtStaticTextUserDefined = new FdtStaticTextControl();
            fdtTextUserDefinedHigh = new FdtCustomTextControl();
            fdtTextUserDefinedLow = new FdtCustomTextControl();
            fdtListboxRange = new FdtCustomComboBoxControl();
            gbDisplay = new GroupBox();
            fdtListBox2ndDisplayUnit = new FdtCustomComboBoxControl();
            ctcDisplayUpperRange = new FdtCustomTextControl();
            ctcDisplayLowerRange = new FdtCustomTextControl();
            fdtListboxDiplayFormat = new FdtCustomComboBoxControl();
            fdtListboxDisplayUnit = new FdtCustomComboBoxControl();
            gbTerminalConnections.SuspendLayout();
            ((ISupportInitialize)picBoxTerminalsInput).BeginInit();
            gbLimits.SuspendLayout();
            gbPropertiesHighHigh.SuspendLayout();
            gbPropertiesLow.SuspendLayout();
            gbPropertiesHigh.SuspendLayout();
            gbPropertiesLowLow.SuspendLayout();
            gbAnalogInput.SuspendLayout();
            gbDisplay.SuspendLayout();
            SuspendLayout();
            // 
            // gbTerminalConnections
            // 
            gbTerminalConnections.Controls.Add(picBoxTerminalsInput);
            gbTerminalConnections.Location = new Point(15, 544);
            gbTerminalConnections.Name = "gbTerminalConnections";
            gbTerminalConnections.Size = new Size(650, 352);
            gbTerminalConnections.TabIndex = 0;
            gbTerminalConnections.TabStop = false;
            gbTerminalConnections.Text = "Terminal Connections";
            // 
            // picBoxTerminalsInput
            // 
            picBoxTerminalsInput.ImageText = "ImageText";
            picBoxTerminalsInput.Location = new Point(140, 19);
            picBoxTerminalsInput.Name = "picBoxTerminalsInput";
            picBoxTerminalsInput.Size = new Size(383, 319);
            picBoxTerminalsInput.SizeMode = PictureBoxSizeMode.Zoom;
            picBoxTerminalsInput.TabIndex = 0;
            picBoxTerminalsInput.TabStop = false;
            picBoxTerminalsInput.TextLocation = new Point(0, 0);
            // 
            // fdtListboxInputType
            // 
            fdtListboxInputType.ControlWidth = 100;
            fdtListboxInputType.ForeColor = SystemColors.ControlText;
            fdtListboxInputType.LabelLines = 1;
            fdtListboxInputType.LabelWidth = 114;
            fdtListboxInputType.Location = new Point(10, 19);
            fdtListboxInputType.Name = "fdtListboxInputType";
            fdtListboxInputType.Size = new Size(280, 24);
            fdtListboxInputType.TabIndex = 0;
            fdtListboxInputType.Tooltip = null;
            // 
            // gbLimits
            // 
            gbLimits.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            gbLimits.Controls.Add(gbPropertiesHighHigh);
            gbLimits.Controls.Add(gbPropertiesLow);
            gbLimits.Controls.Add(ctcLimitHighHigh);
            gbLimits.Controls.Add(ctcLimitLow);
            gbLimits.Controls.Add(gbPropertiesHigh);
            gbLimits.Controls.Add(ctcLimitHigh);
            gbLimits.Controls.Add(gbPropertiesLowLow);
            gbLimits.Controls.Add(ctcLimitLowLow);
            gbLimits.Location = new Point(15, 195);
            gbLimits.Name = "gbLimits";
            gbLimits.Padding = new Padding(10);
            gbLimits.Size = new Size(650, 343);
            gbLimits.TabIndex = 3;
            gbLimits.TabStop = false;
            gbLimits.Tag = "521";
            gbLimits.Text = "Limits";
            // 
            // gbPropertiesHighHigh
            // 
            gbPropertiesHighHigh.Controls.Add(ctcOffDelayHighHigh);
            gbPropertiesHighHigh.Controls.Add(ctcOnDelayHighHigh);
            gbPropertiesHighHigh.Controls.Add(ctcHysteresisHighHigh);
            gbPropertiesHighHigh.Location = new Point(332, 210);
            gbPropertiesHighHigh.Name = "gbPropertiesHighHigh";
            gbPropertiesHighHigh.Size = new Size(305, 120);
            gbPropertiesHighHigh.TabIndex = 7;
            gbPropertiesHighHigh.TabStop = false;
            gbPropertiesHighHigh.Tag = "525";
            gbPropertiesHighHigh.Text = "High High Properties";
            // 
            // ctcOffDelayHighHigh
            // 
            ctcOffDelayHighHigh.ControlHeight = 0;
            ctcOffDelayHighHigh.ControlWidth = 0;
            ctcOffDelayHighHigh.ForeColor = SystemColors.ControlText;
            ctcOffDelayHighHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcOffDelayHighHigh).LabelLines = 1;
            ctcOffDelayHighHigh.LabelWidth = 80;
            ctcOffDelayHighHigh.Location = new Point(31, 83);
            ctcOffDelayHighHigh.MaxLength = 0;
            ctcOffDelayHighHigh.Name = "ctcOffDelayHighHigh";
            ctcOffDelayHighHigh.Size = new Size(246, 24);
            ctcOffDelayHighHigh.TabIndex = 2;
            ctcOffDelayHighHigh.TextBoxAutoSize = false;
            ctcOffDelayHighHigh.TextControlAlignment = HorizontalAlignment.Right;
            ctcOffDelayHighHigh.TextControlReadOnly = false;
            ctcOffDelayHighHigh.TextControlWidth = 100;
            ((FdtParameterControl)ctcOffDelayHighHigh).Tooltip = null;
            ctcOffDelayHighHigh.UnitVisible = true;
            // 
            // ctcOnDelayHighHigh
            // 
            ctcOnDelayHighHigh.ControlHeight = 0;
            ctcOnDelayHighHigh.ControlWidth = 0;
            ctcOnDelayHighHigh.ForeColor = SystemColors.ControlText;
            ctcOnDelayHighHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcOnDelayHighHigh).LabelLines = 1;
            ctcOnDelayHighHigh.LabelWidth = 80;
            ctcOnDelayHighHigh.Location = new Point(31, 51);
            ctcOnDelayHighHigh.MaxLength = 0;
            ctcOnDelayHighHigh.Name = "ctcOnDelayHighHigh";
            ctcOnDelayHighHigh.Size = new Size(246, 24);
            ctcOnDelayHighHigh.TabIndex = 1;
            ctcOnDelayHighHigh.TextBoxAutoSize = false;
            ctcOnDelayHighHigh.TextControlAlignment = HorizontalAlignment.Right;
            ctcOnDelayHighHigh.TextControlReadOnly = false;
            ctcOnDelayHighHigh.TextControlWidth = 100;
            ((FdtParameterControl)ctcOnDelayHighHigh).Tooltip = null;
            ctcOnDelayHighHigh.UnitVisible = true;
            // 
            // ctcHysteresisHighHigh
            // 
            ctcHysteresisHighHigh.ControlHeight = 0;
            ctcHysteresisHighHigh.ControlWidth = 0;
            ctcHysteresisHighHigh.ForeColor = SystemColors.ControlText;
            ctcHysteresisHighHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcHysteresisHighHigh).LabelLines = 1;
            ctcHysteresisHighHigh.LabelWidth = 80;
            ctcHysteresisHighHigh.Location = new Point(31, 19);
            ctcHysteresisHighHigh.MaxLength = 0;
            ctcHysteresisHighHigh.Name = "ctcHysteresisHighHigh";
            ctcHysteresisHighHigh.Size = new Size(246, 24);
            ctcHysteresisHighHigh.TabIndex = 0;
            ctcHysteresisHighHigh.TextBoxAutoSize = false;
            ctcHysteresisHighHigh.TextControlAlignment = HorizontalAlignment.Right;
            ctcHysteresisHighHigh.TextControlReadOnly = false;
            ctcHysteresisHighHigh.TextControlWidth = 100;
            ((FdtParameterControl)ctcHysteresisHighHigh).Tooltip = null;
            ctcHysteresisHighHigh.UnitVisible = true;
            // 
            // gbPropertiesLow
            // 
            gbPropertiesLow.Controls.Add(ctcOffDelayLow);
            gbPropertiesLow.Controls.Add(ctcOnDelayLow);
            gbPropertiesLow.Controls.Add(ctcHysteresisLow);
            gbPropertiesLow.Location = new Point(332, 49);
            gbPropertiesLow.Name = "gbPropertiesLow";
            gbPropertiesLow.Size = new Size(305, 120);
            gbPropertiesLow.TabIndex = 3;
            gbPropertiesLow.TabStop = false;
            gbPropertiesLow.Tag = "522";
            gbPropertiesLow.Text = "Low Properties";
            // 
            // ctcOffDelayLow
            // 
            ctcOffDelayLow.ControlHeight = 0;
            ctcOffDelayLow.ControlWidth = 0;
            ctcOffDelayLow.ForeColor = SystemColors.ControlText;
            ctcOffDelayLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcOffDelayLow).LabelLines = 1;
            ctcOffDelayLow.LabelWidth = 80;
            ctcOffDelayLow.Location = new Point(31, 83);
            ctcOffDelayLow.MaxLength = 0;
            ctcOffDelayLow.Name = "ctcOffDelayLow";
            ctcOffDelayLow.Size = new Size(246, 24);
            ctcOffDelayLow.TabIndex = 2;
            ctcOffDelayLow.TextBoxAutoSize = false;
            ctcOffDelayLow.TextControlAlignment = HorizontalAlignment.Right;
            ctcOffDelayLow.TextControlReadOnly = false;
            ctcOffDelayLow.TextControlWidth = 100;
            ((FdtParameterControl)ctcOffDelayLow).Tooltip = null;
            ctcOffDelayLow.UnitVisible = true;
            // 
            // ctcOnDelayLow
            // 
            ctcOnDelayLow.ControlHeight = 0;
            ctcOnDelayLow.ControlWidth = 0;
            ctcOnDelayLow.ForeColor = SystemColors.ControlText;
            ctcOnDelayLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcOnDelayLow).LabelLines = 1;
            ctcOnDelayLow.LabelWidth = 80;
            ctcOnDelayLow.Location = new Point(31, 51);
            ctcOnDelayLow.MaxLength = 0;
            ctcOnDelayLow.Name = "ctcOnDelayLow";
            ctcOnDelayLow.Size = new Size(246, 24);
            ctcOnDelayLow.TabIndex = 1;
            ctcOnDelayLow.TextBoxAutoSize = false;
            ctcOnDelayLow.TextControlAlignment = HorizontalAlignment.Right;
            ctcOnDelayLow.TextControlReadOnly = false;
            ctcOnDelayLow.TextControlWidth = 100;
            ((FdtParameterControl)ctcOnDelayLow).Tooltip = null;
            ctcOnDelayLow.UnitVisible = true;
            // 
            // ctcHysteresisLow
            // 
            ctcHysteresisLow.ControlHeight = 0;
            ctcHysteresisLow.ControlWidth = 0;
            ctcHysteresisLow.ForeColor = SystemColors.ControlText;
            ctcHysteresisLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcHysteresisLow).LabelLines = 1;
            ctcHysteresisLow.LabelWidth = 80;
            ctcHysteresisLow.Location = new Point(31, 19);
            ctcHysteresisLow.MaxLength = 0;
            ctcHysteresisLow.Name = "ctcHysteresisLow";
            ctcHysteresisLow.Size = new Size(246, 24);
            ctcHysteresisLow.TabIndex = 0;
            ctcHysteresisLow.TextBoxAutoSize = false;
            ctcHysteresisLow.TextControlAlignment = HorizontalAlignment.Right;
            ctcHysteresisLow.TextControlReadOnly = false;
            ctcHysteresisLow.TextControlWidth = 100;
            ((FdtParameterControl)ctcHysteresisLow).Tooltip = null;
            ctcHysteresisLow.UnitVisible = true;
            // 
            // ctcLimitHighHigh
            // 
            ctcLimitHighHigh.ControlHeight = 0;
            ctcLimitHighHigh.ControlWidth = 0;
            ctcLimitHighHigh.ForeColor = SystemColors.ControlText;
            ctcLimitHighHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcLimitHighHigh).LabelLines = 1;
            ctcLimitHighHigh.LabelWidth = 105;
            ctcLimitHighHigh.Location = new Point(338, 180);
            ctcLimitHighHigh.MaxLength = 0;
            ctcLimitHighHigh.Name = "ctcLimitHighHigh";
            ctcLimitHighHigh.Size = new Size(271, 24);
            ctcLimitHighHigh.TabIndex = 6;
            ctcLimitHighHigh.TextBoxAutoSize = false;
            ctcLimitHighHigh.TextControlAlignment = HorizontalAlignment.Right;
            ctcLimitHighHigh.TextControlReadOnly = false;
            ctcLimitHighHigh.TextControlWidth = 100;
            ((FdtParameterControl)ctcLimitHighHigh).Tooltip = null;
            ctcLimitHighHigh.UnitVisible = true;
            // 
            // ctcLimitLow
            // 
            ctcLimitLow.ControlHeight = 0;
            ctcLimitLow.ControlWidth = 0;
            ctcLimitLow.ForeColor = SystemColors.ControlText;
            ctcLimitLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcLimitLow).LabelLines = 1;
            ctcLimitLow.LabelWidth = 105;
            ctcLimitLow.Location = new Point(338, 19);
            ctcLimitLow.MaxLength = 0;
            ctcLimitLow.Name = "ctcLimitLow";
            ctcLimitLow.Size = new Size(271, 24);
            ctcLimitLow.TabIndex = 2;
            ctcLimitLow.TextBoxAutoSize = false;
            ctcLimitLow.TextControlAlignment = HorizontalAlignment.Right;
            ctcLimitLow.TextControlReadOnly = false;
            ctcLimitLow.TextControlWidth = 100;
            ((FdtParameterControl)ctcLimitLow).Tooltip = null;
            ctcLimitLow.UnitVisible = true;
            // 
            // gbPropertiesHigh
            // 
            gbPropertiesHigh.Controls.Add(ctcOffDelayHigh);
            gbPropertiesHigh.Controls.Add(ctcOnDelayHigh);
            gbPropertiesHigh.Controls.Add(ctcHysteresisHigh);
            gbPropertiesHigh.Location = new Point(13, 211);
            gbPropertiesHigh.Name = "gbPropertiesHigh";
            gbPropertiesHigh.Size = new Size(305, 120);
            gbPropertiesHigh.TabIndex = 5;
            gbPropertiesHigh.TabStop = false;
            gbPropertiesHigh.Tag = "524";
            gbPropertiesHigh.Text = "High Properties";
            // 
            // ctcOffDelayHigh
            // 
            ctcOffDelayHigh.ControlHeight = 0;
            ctcOffDelayHigh.ControlWidth = 0;
            ctcOffDelayHigh.ForeColor = SystemColors.ControlText;
            ctcOffDelayHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcOffDelayHigh).LabelLines = 1;
            ctcOffDelayHigh.LabelWidth = 80;
            ctcOffDelayHigh.Location = new Point(31, 82);
            ctcOffDelayHigh.MaxLength = 0;
            ctcOffDelayHigh.Name = "ctcOffDelayHigh";
            ctcOffDelayHigh.Size = new Size(246, 24);
            ctcOffDelayHigh.TabIndex = 2;
            ctcOffDelayHigh.TextBoxAutoSize = false;
            ctcOffDelayHigh.TextControlAlignment = HorizontalAlignment.Right;
            ctcOffDelayHigh.TextControlReadOnly = false;
            ctcOffDelayHigh.TextControlWidth = 100;
            ((FdtParameterControl)ctcOffDelayHigh).Tooltip = null;
            ctcOffDelayHigh.UnitVisible = true;
            // 
            // ctcOnDelayHigh
            // 
            ctcOnDelayHigh.ControlHeight = 0;
            ctcOnDelayHigh.ControlWidth = 0;
            ctcOnDelayHigh.ForeColor = SystemColors.ControlText;
            ctcOnDelayHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcOnDelayHigh).LabelLines = 1;
            ctcOnDelayHigh.LabelWidth = 80;
            ctcOnDelayHigh.Location = new Point(31, 50);
            ctcOnDelayHigh.MaxLength = 0;
            ctcOnDelayHigh.Name = "ctcOnDelayHigh";
            ctcOnDelayHigh.Size = new Size(246, 24);
            ctcOnDelayHigh.TabIndex = 1;
            ctcOnDelayHigh.TextBoxAutoSize = false;
            ctcOnDelayHigh.TextControlAlignment = HorizontalAlignment.Right;
            ctcOnDelayHigh.TextControlReadOnly = false;
            ctcOnDelayHigh.TextControlWidth = 100;
            ((FdtParameterControl)ctcOnDelayHigh).Tooltip = null;
            ctcOnDelayHigh.UnitVisible = true;
            // 
            // ctcHysteresisHigh
            // 
            ctcHysteresisHigh.ControlHeight = 0;
            ctcHysteresisHigh.ControlWidth = 0;
            ctcHysteresisHigh.ForeColor = SystemColors.ControlText;
            ctcHysteresisHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcHysteresisHigh).LabelLines = 1;
            ctcHysteresisHigh.LabelWidth = 80;
            ctcHysteresisHigh.Location = new Point(31, 18);
            ctcHysteresisHigh.MaxLength = 0;
            ctcHysteresisHigh.Name = "ctcHysteresisHigh";
            ctcHysteresisHigh.Size = new Size(246, 24);
            ctcHysteresisHigh.TabIndex = 0;
            ctcHysteresisHigh.TextBoxAutoSize = false;
            ctcHysteresisHigh.TextControlAlignment = HorizontalAlignment.Right;
            ctcHysteresisHigh.TextControlReadOnly = false;
            ctcHysteresisHigh.TextControlWidth = 100;
            ((FdtParameterControl)ctcHysteresisHigh).Tooltip = null;
            ctcHysteresisHigh.UnitVisible = true;
            // 
            // ctcLimitHigh
            // 
            ctcLimitHigh.ControlHeight = 0;
            ctcLimitHigh.ControlWidth = 0;
            ctcLimitHigh.ForeColor = SystemColors.ControlText;
            ctcLimitHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcLimitHigh).LabelLines = 1;
            ctcLimitHigh.LabelWidth = 105;
            ctcLimitHigh.Location = new Point(19, 181);
            ctcLimitHigh.MaxLength = 0;
            ctcLimitHigh.Name = "ctcLimitHigh";
            ctcLimitHigh.Size = new Size(271, 24);
            ctcLimitHigh.TabIndex = 4;
            ctcLimitHigh.TextBoxAutoSize = false;
            ctcLimitHigh.TextControlAlignment = HorizontalAlignment.Right;
            ctcLimitHigh.TextControlReadOnly = false;
            ctcLimitHigh.TextControlWidth = 100;
            ((FdtParameterControl)ctcLimitHigh).Tooltip = null;
            ctcLimitHigh.UnitVisible = true;
            // 
            // gbPropertiesLowLow
            // 
            gbPropertiesLowLow.Controls.Add(ctcOffDelayLowLow);
            gbPropertiesLowLow.Controls.Add(ctcOnDelayLowLow);
            gbPropertiesLowLow.Controls.Add(ctcHysteresisLowLow);
            gbPropertiesLowLow.Location = new Point(13, 49);
            gbPropertiesLowLow.Name = "gbPropertiesLowLow";
            gbPropertiesLowLow.Size = new Size(305, 120);
            gbPropertiesLowLow.TabIndex = 1;
            gbPropertiesLowLow.TabStop = false;
            gbPropertiesLowLow.Tag = "523";
            gbPropertiesLowLow.Text = "Low Low Properties";
            // 
            // ctcOffDelayLowLow
            // 
            ctcOffDelayLowLow.ControlHeight = 0;
            ctcOffDelayLowLow.ControlWidth = 0;
            ctcOffDelayLowLow.ForeColor = SystemColors.ControlText;
            ctcOffDelayLowLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcOffDelayLowLow).LabelLines = 1;
            ctcOffDelayLowLow.LabelWidth = 80;
            ctcOffDelayLowLow.Location = new Point(31, 83);
            ctcOffDelayLowLow.MaxLength = 0;
            ctcOffDelayLowLow.Name = "ctcOffDelayLowLow";
            ctcOffDelayLowLow.Size = new Size(246, 24);
            ctcOffDelayLowLow.TabIndex = 2;
            ctcOffDelayLowLow.TextBoxAutoSize = false;
            ctcOffDelayLowLow.TextControlAlignment = HorizontalAlignment.Right;
            ctcOffDelayLowLow.TextControlReadOnly = false;
            ctcOffDelayLowLow.TextControlWidth = 100;
            ((FdtParameterControl)ctcOffDelayLowLow).Tooltip = null;
            ctcOffDelayLowLow.UnitVisible = true;
            // 
            // ctcOnDelayLowLow
            // 
            ctcOnDelayLowLow.ControlHeight = 0;
            ctcOnDelayLowLow.ControlWidth = 0;
            ctcOnDelayLowLow.ForeColor = SystemColors.ControlText;
            ctcOnDelayLowLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcOnDelayLowLow).LabelLines = 1;
            ctcOnDelayLowLow.LabelWidth = 80;
            ctcOnDelayLowLow.Location = new Point(31, 51);
            ctcOnDelayLowLow.MaxLength = 0;
            ctcOnDelayLowLow.Name = "ctcOnDelayLowLow";
            ctcOnDelayLowLow.Size = new Size(246, 24);
            ctcOnDelayLowLow.TabIndex = 1;
            ctcOnDelayLowLow.TextBoxAutoSize = false;
            ctcOnDelayLowLow.TextControlAlignment = HorizontalAlignment.Right;
            ctcOnDelayLowLow.TextControlReadOnly = false;
            ctcOnDelayLowLow.TextControlWidth = 100;
            ((FdtParameterControl)ctcOnDelayLowLow).Tooltip = null;
            ctcOnDelayLowLow.UnitVisible = true;
            // 
            // ctcHysteresisLowLow
            // 
            ctcHysteresisLowLow.ControlHeight = 0;
            ctcHysteresisLowLow.ControlWidth = 0;
            ctcHysteresisLowLow.ForeColor = SystemColors.ControlText;
            ctcHysteresisLowLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcHysteresisLowLow).LabelLines = 1;
            ctcHysteresisLowLow.LabelWidth = 80;
            ctcHysteresisLowLow.Location = new Point(31, 19);
            ctcHysteresisLowLow.MaxLength = 0;
            ctcHysteresisLowLow.Name = "ctcHysteresisLowLow";
            ctcHysteresisLowLow.Size = new Size(246, 24);
            ctcHysteresisLowLow.TabIndex = 0;
            ctcHysteresisLowLow.TextBoxAutoSize = false;
            ctcHysteresisLowLow.TextControlAlignment = HorizontalAlignment.Right;
            ctcHysteresisLowLow.TextControlReadOnly = false;
            ctcHysteresisLowLow.TextControlWidth = 100;
            ((FdtParameterControl)ctcHysteresisLowLow).Tooltip = null;
            ctcHysteresisLowLow.UnitVisible = true;
            // 
            // ctcLimitLowLow
            // 
            ctcLimitLowLow.ControlHeight = 0;
            ctcLimitLowLow.ControlWidth = 0;
            ctcLimitLowLow.ForeColor = SystemColors.ControlText;
            ctcLimitLowLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcLimitLowLow).LabelLines = 1;
            ctcLimitLowLow.LabelWidth = 105;
            ctcLimitLowLow.Location = new Point(19, 19);
            ctcLimitLowLow.MaxLength = 0;
            ctcLimitLowLow.Name = "ctcLimitLowLow";
            ctcLimitLowLow.Size = new Size(271, 24);
            ctcLimitLowLow.TabIndex = 0;
            ctcLimitLowLow.TextBoxAutoSize = false;
            ctcLimitLowLow.TextControlAlignment = HorizontalAlignment.Right;
            ctcLimitLowLow.TextControlReadOnly = false;
            ctcLimitLowLow.TextControlWidth = 100;
            ((FdtParameterControl)ctcLimitLowLow).Tooltip = null;
            ctcLimitLowLow.UnitVisible = true;
            // 
            // gbAnalogInput
            // 
            gbAnalogInput.Controls.Add(fdtListboxInputType);
            gbAnalogInput.Controls.Add(fdtStaticTextUserDefined);
            gbAnalogInput.Controls.Add(fdtTextUserDefinedHigh);
            gbAnalogInput.Controls.Add(fdtTextUserDefinedLow);
            gbAnalogInput.Controls.Add(fdtListboxRange);
            gbAnalogInput.Location = new Point(15, 18);
            gbAnalogInput.Name = "gbAnalogInput";
            gbAnalogInput.Padding = new Padding(10);
            gbAnalogInput.Size = new Size(318, 171);
            gbAnalogInput.TabIndex = 1;
            gbAnalogInput.TabStop = false;
            gbAnalogInput.Tag = "511";
            gbAnalogInput.Text = "AI";
            // 
            // fdtStaticTextUserDefined
            // 
            fdtStaticTextUserDefined.ControlHeight = 0;
            fdtStaticTextUserDefined.ControlWidth = 0;
            fdtStaticTextUserDefined.ForeColor = SystemColors.ControlText;
            fdtStaticTextUserDefined.LabelLines = 0;
            fdtStaticTextUserDefined.Location = new Point(10, 80);
            fdtStaticTextUserDefined.Name = "fdtStaticTextUserDefined";
            fdtStaticTextUserDefined.Size = new Size(295, 21);
            fdtStaticTextUserDefined.TabIndex = 1;
            fdtStaticTextUserDefined.TabStop = false;
            // 
            // fdtTextUserDefinedHigh
            // 
            fdtTextUserDefinedHigh.ControlHeight = 0;
            fdtTextUserDefinedHigh.ControlWidth = 0;
            fdtTextUserDefinedHigh.ForeColor = SystemColors.ControlText;
            fdtTextUserDefinedHigh.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)fdtTextUserDefinedHigh).LabelLines = 1;
            fdtTextUserDefinedHigh.LabelWidth = 102;
            fdtTextUserDefinedHigh.Location = new Point(22, 135);
            fdtTextUserDefinedHigh.MaxLength = 0;
            fdtTextUserDefinedHigh.Name = "fdtTextUserDefinedHigh";
            fdtTextUserDefinedHigh.Size = new Size(268, 24);
            fdtTextUserDefinedHigh.TabIndex = 3;
            fdtTextUserDefinedHigh.TextBoxAutoSize = false;
            fdtTextUserDefinedHigh.TextControlAlignment = HorizontalAlignment.Left;
            fdtTextUserDefinedHigh.TextControlReadOnly = false;
            fdtTextUserDefinedHigh.TextControlWidth = 100;
            ((FdtParameterControl)fdtTextUserDefinedHigh).Tooltip = null;
            fdtTextUserDefinedHigh.UnitVisible = true;
            // 
            // fdtTextUserDefinedLow
            // 
            fdtTextUserDefinedLow.ControlHeight = 0;
            fdtTextUserDefinedLow.ControlWidth = 0;
            fdtTextUserDefinedLow.ForeColor = SystemColors.ControlText;
            fdtTextUserDefinedLow.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)fdtTextUserDefinedLow).LabelLines = 1;
            fdtTextUserDefinedLow.LabelWidth = 102;
            fdtTextUserDefinedLow.Location = new Point(22, 105);
            fdtTextUserDefinedLow.MaxLength = 0;
            fdtTextUserDefinedLow.Name = "fdtTextUserDefinedLow";
            fdtTextUserDefinedLow.Size = new Size(268, 24);
            fdtTextUserDefinedLow.TabIndex = 2;
            fdtTextUserDefinedLow.TextBoxAutoSize = false;
            fdtTextUserDefinedLow.TextControlAlignment = HorizontalAlignment.Left;
            fdtTextUserDefinedLow.TextControlReadOnly = false;
            fdtTextUserDefinedLow.TextControlWidth = 100;
            ((FdtParameterControl)fdtTextUserDefinedLow).Tooltip = null;
            fdtTextUserDefinedLow.UnitVisible = true;
            // 
            // fdtListboxRange
            // 
            fdtListboxRange.ControlWidth = 100;
            fdtListboxRange.ForeColor = SystemColors.ControlText;
            fdtListboxRange.LabelLines = 1;
            fdtListboxRange.LabelWidth = 114;
            fdtListboxRange.Location = new Point(10, 47);
            fdtListboxRange.Name = "fdtListboxRange";
            fdtListboxRange.Size = new Size(280, 24);
            fdtListboxRange.TabIndex = 0;
            fdtListboxRange.Tooltip = null;
            // 
            // gbDisplay
            // 
            gbDisplay.Controls.Add(fdtListBox2ndDisplayUnit);
            gbDisplay.Controls.Add(ctcDisplayUpperRange);
            gbDisplay.Controls.Add(ctcDisplayLowerRange);
            gbDisplay.Controls.Add(fdtListboxDiplayFormat);
            gbDisplay.Controls.Add(fdtListboxDisplayUnit);
            gbDisplay.Location = new Point(347, 18);
            gbDisplay.Name = "gbDisplay";
            gbDisplay.Size = new Size(318, 171);
            gbDisplay.TabIndex = 2;
            gbDisplay.TabStop = false;
            gbDisplay.Text = "Display";
            // 
            // fdtListBox2ndDisplayUnit
            // 
            fdtListBox2ndDisplayUnit.ControlWidth = 100;
            fdtListBox2ndDisplayUnit.LabelLines = 1;
            fdtListBox2ndDisplayUnit.LabelWidth = 100;
            fdtListBox2ndDisplayUnit.Location = new Point(10, 47);
            fdtListBox2ndDisplayUnit.Name = "fdtListBox2ndDisplayUnit";
            fdtListBox2ndDisplayUnit.Size = new Size(266, 24);
            fdtListBox2ndDisplayUnit.TabIndex = 4;
            fdtListBox2ndDisplayUnit.Tooltip = null;
            // 
            // ctcDisplayUpperRange
            // 
            ctcDisplayUpperRange.ControlHeight = 0;
            ctcDisplayUpperRange.ControlWidth = 0;
            ctcDisplayUpperRange.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcDisplayUpperRange).LabelLines = 1;
            ctcDisplayUpperRange.LabelWidth = 100;
            ctcDisplayUpperRange.Location = new Point(10, 135);
            ctcDisplayUpperRange.MaxLength = 0;
            ctcDisplayUpperRange.Name = "ctcDisplayUpperRange";
            ctcDisplayUpperRange.Size = new Size(226, 24);
            ctcDisplayUpperRange.TabIndex = 3;
            ctcDisplayUpperRange.TextBoxAutoSize = false;
            ctcDisplayUpperRange.TextControlAlignment = HorizontalAlignment.Right;
            ctcDisplayUpperRange.TextControlReadOnly = false;
            ctcDisplayUpperRange.TextControlWidth = 100;
            ((FdtParameterControl)ctcDisplayUpperRange).Tooltip = null;
            ctcDisplayUpperRange.UnitVisible = false;
            // 
            // ctcDisplayLowerRange
            // 
            ctcDisplayLowerRange.ControlHeight = 0;
            ctcDisplayLowerRange.ControlWidth = 0;
            ctcDisplayLowerRange.LabelAlignment = ContentAlignment.MiddleLeft;
            ((FdtParameterControl)ctcDisplayLowerRange).LabelLines = 1;
            ctcDisplayLowerRange.LabelWidth = 100;
            ctcDisplayLowerRange.Location = new Point(10, 105);
            ctcDisplayLowerRange.MaxLength = 0;
            ctcDisplayLowerRange.Name = "ctcDisplayLowerRange";
            ctcDisplayLowerRange.Size = new Size(226, 24);
            ctcDisplayLowerRange.TabIndex = 2;
            ctcDisplayLowerRange.TextBoxAutoSize = false;
            ctcDisplayLowerRange.TextControlAlignment = HorizontalAlignment.Right;
            ctcDisplayLowerRange.TextControlReadOnly = false;
            ctcDisplayLowerRange.TextControlWidth = 100;
            ((FdtParameterControl)ctcDisplayLowerRange).Tooltip = null;
            ctcDisplayLowerRange.UnitVisible = false;
            // 
            // fdtListboxDiplayFormat
            // 
            fdtListboxDiplayFormat.ControlWidth = 100;
            fdtListboxDiplayFormat.LabelLines = 1;
            fdtListboxDiplayFormat.LabelWidth = 100;
            fdtListboxDiplayFormat.Location = new Point(10, 75);
            fdtListboxDiplayFormat.Name = "fdtListboxDiplayFormat";
            fdtListboxDiplayFormat.Size = new Size(266, 24);
            fdtListboxDiplayFormat.TabIndex = 1;
            fdtListboxDiplayFormat.Tooltip = null;
            // 
            // fdtListboxDisplayUnit
            // 
            fdtListboxDisplayUnit.ControlWidth = 100;
            fdtListboxDisplayUnit.LabelLines = 1;
            fdtListboxDisplayUnit.LabelWidth = 100;
            fdtListboxDisplayUnit.Location = new Point(10, 19);
            fdtListboxDisplayUnit.Name = "fdtListboxDisplayUnit";
            fdtListboxDisplayUnit.Size = new Size(266, 24);
            fdtListboxDisplayUnit.TabIndex = 0;
            fdtListboxDisplayUnit.Tooltip = null;
            // 
            // InputParameterUi
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(gbDisplay);
            Controls.Add(gbAnalogInput);
            Controls.Add(gbLimits);
            Controls.Add(gbTerminalConnections);
            Name = "InputParameterUi";
            Padding = new Padding(15);
            Size = new Size(683, 914);
            gbTerminalConnections.ResumeLayout(false);
            ((ISupportInitialize)picBoxTerminalsInput).EndInit();
            gbLimits.ResumeLayout(false);
            gbPropertiesHighHigh.ResumeLayout(false);
            gbPropertiesLow.ResumeLayout(false);
            gbPropertiesHigh.ResumeLayout(false);
            gbPropertiesLowLow.ResumeLayout(false);
            gbAnalogInput.ResumeLayout(false);
            gbDisplay.ResumeLayout(false);
            ResumeLayout(false);
        }

 
        /// <summary>
        /// PictureBox that draws a caption over its image; SetTerminalPicture changes ImageText and
        /// TextLocation together with the image.
        /// </summary>
        private class ActivePassivePictureBox : PictureBox
        {
            public string ImageText { get; set; }
            public Point TextLocation { get; set; }
            public ActivePassivePictureBox()
            {
                ImageText = "ImageText";
            }

            /// <summary>
            /// The text is drawn after the base paint so it sits on top of the image; the font is
            /// created and disposed on each paint.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                using (var drawFont = new Font(FontFamily.GenericSerif, 8, FontStyle.Bold))
                {
                    TextRenderer.DrawText(e.Graphics, ImageText, drawFont, TextLocation, Color.Black);
                }
            }
        }
    }
}
