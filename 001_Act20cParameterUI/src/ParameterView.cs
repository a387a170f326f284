/*
 * A WinForms user control exposed through COM as an FDT ActiveX view of a DTM. It builds a view
 * model, a controller and a UI manager, and binds them to the areas the designer creates:
 * identification, toolbar, application/navigation, action and status. OnInitialize runs its steps
 * in a fixed order, because later steps read state set by earlier ones, such as ViewModel,
 * TextResources, DtmAccess and DataSetLockedByUs. Updates from the DTM arrive through UpdateUI,
 * are marshalled to the control's synchronization context, and go first to DtmAccess and then to
 * the controller. OnPrepareToRelease unhooks the view model and unregisters the control from the
 * DTM.
 */
namespace Act20cParameterUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using ACT20CInterfacesLib;

    using Act20cParameterUI.Controls.TableControl;
    using Act20cParameterUI.DtmIntegration;
    using Act20cParameterUI.FdtActiveX;
    using Act20cParameterUI.Properties;

    using Interop.dtmMANAGERSatellite_01;

    using Jigfdt.Fdt100;

    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    /// <summary>
    /// Class <see cref="ParameterView"/> implements a FDT ActiveX control
    /// </summary>
    [ComVisible(true)]
    [Guid(DtmGuid)]
    [ProgId(DtmProgId)]
    public class ParameterView : FdtActiveXImpl, IUpdateUI
    {
        #region Constants

        /// <summary>
        ///  The Guid of this DTM
        /// </summary>
        private const string DtmGuid = "8524f0b6-af5d-483e-899a-df843fad3b05";

        /// <summary>
        ///  The Prog ID of this DTM
        /// </summary>
        private const string DtmProgId = "Act20cParameterUI.DemoView";

        /// <summary>
        /// The update reason used when the temperature unit is toggled
        /// </summary>
        public const int TOGGLE_TEMPERATURE_ID = 4211;

        #endregion

        #region Fields

        /// <summary>
        /// true if we have locked the DTM data set..
        /// </summary>
        private bool DataSetLockedByUs;

        /// <summary>
        /// a reference to the EDDL interface. 
        /// </summary>
        /// <remarks>
        /// This interface is used by the UI to send requests to the DCS or uses methods and variables 
        /// defined in the EDDL.
        /// </remarks>
        private ParameterViewDtmController DtmController;

        /// <summary>
        /// A manager that helps with the ui creation
        /// </summary>
        private UiManager UiManager;

        /// <summary>
        /// Created in CreateDtmController from the DTM and the view model's log service, then
        /// shared with DtmAccess and the mapper; it stays null until OnInitialize reaches that
        /// step, so ConfigureToolStrip and ConfigureIdentificationArea must run later.
        /// </summary>
        private TextResources TextResources;
        /// <summary>
        /// Bundles the DTM's parameter access, the text resources and the DTM core. It is handed to
        /// the application area and receives every UI update; while it is null,
        /// UpdateDynamicStatusAreaStates fails and quietly skips its refresh.
        /// </summary>
        private DtmAccess DtmAccess;

        /// <summary>
        /// Owns the image list; it is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private CustomIdentficationArea _identificationArea;
        private ToolStrip _toolStrip;
        private StatusArea _statusArea;
        private ActionArea _actionArea;
        private ApplicationArea _advancedApplicationArea;
        /// <summary>
        /// The navigation and identification buttons start checked. The temperature button starts
        /// unchecked, and its CheckedChanged handler drives the unit toggle.
        /// </summary>
        private ToolStripButton _cmdEnableDisableNavigation;
        private ToolStripButton _cmdEnableDisableIdentification;
        private ToolStripButton _cmdToggleTemperatureUnit;
        /// <summary>
        /// Image 0 is shown while the temperature button is unchecked and image 1 while it is
        /// checked; both ConfigureToolStrip and the CheckedChanged handler depend on this index
        /// order.
        /// </summary>
        private ImageList imageListToolStripButtons;

        #endregion

        #region Properties
        /// <summary>
        /// The ProgId is passed to the base class. After the designer sets the logo, it is replaced
        /// by a blank 64x64 bitmap, and CustomIdentficationArea.OnPaint draws the real logo itself.
        /// </summary>
        public ParameterView() : base(DtmProgId)
        {
            this.InitializeComponent();
            this._identificationArea.CompanyLogo = new Bitmap(64, 64);
        }
        /// <summary>
        /// Set in CreateViewModel and cleared in OnPrepareToRelease, which is why the logging paths
        /// check it for null before use.
        /// </summary>
        public DtmUiViewModel ViewModel { get; private set; }
        #endregion

        #region IUpdateUI implementatio

        /// <summary>
        /// Updates the ui based on the reason
        /// </summary>
        /// <param name="reason">Reason for the request</param>
        /// <param name="details">A more detailed description of the reason</param>
        public void UpdateUI(int reason, object details)
        {
            // Send runs synchronously, so the caller of UpdateUI blocks until the UI thread has
            // processed the update.
            this.SynchronizationContext.Send(
                this.SynchronizedUpdateUi,
                new UpdateUiArgs(reason, details));

            // A second Send re-reads the DTM's online state and the lock flag after each update,
            // whatever its reason, so the data source shown in the status area is refreshed every
            // time.
            this.SynchronizationContext.Send(state => this.UpdateDynamicStatusAreaStates(), null);
        }

        #endregion

        #region Implementation

        protected override void Dispose(bool disposing)
        {
            // The UiManager may already have been disposed and set to null by OnPrepareToRelease;
            // the null check keeps it from being disposed twice.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (this.UiManager != null)
                {
                    this.UiManager.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called from within the constructor to initialize the ActiveX control
        /// </summary>
        /// <remarks>This method initializes all elements of the DTM UI, it creates the view
        /// model and controller and prepares the navigator</remarks>
        protected override void OnInitialize()
        {
            // Any exception stops the remaining steps and is logged only if the view model and its
            // log service already exist; an exception from CreateLogService leaves no log entry.
            try
            {
                // The log service comes first because CreateViewModel stores it and every later
                // log call goes through ViewModel.LogService.
                var logService = CreateLogService();

                this.CreateViewModel(logService);

                // Needs the view model (for the mapper and the log service) and the
                // designer-created application area, so it must follow CreateViewModel and
                // InitializeComponent.
                this.CreateDtmController();

                this.UiManager = new UiManager(this, this.ViewModel.HelpProvider, this.ViewModel.LogService, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                // Sets DataSetLockedByUs, which ConfigureStatusArea and ConfigureApplicationArea
                // read, so it must run before both of them.
                RegisterDtm();

                this.DtmController.InitializeLayoutFromDtm();

                // Both methods call DtmController.TranslateText, so they must follow
                // CreateDtmController.
                ConfigureStatusArea();
                ConfigureActionArea();

                this.DtmController.PerformDeviceTypeCheck();

                // One application view with the id "HELP_VIEW" is registered here.
                ApplicationAreaViewModel applicationAreaViewModel = new ApplicationAreaViewModel();

                List<ApplicationViewBaseViewModel> applicationViewModels = new List<ApplicationViewBaseViewModel>
                    {
                        new HelpApplicationView()
                    };

                // use the method to initialize the application views          
                applicationAreaViewModel.SetApplicationViews(applicationViewModels);

                ViewModel.ApplicationArea = applicationAreaViewModel;
                // Index 0 is read directly, so the list must contain at least one view.
                ViewModel.ApplicationArea.CurrentViewId = applicationViewModels[0].ApplicationViewId; //최초 화면 Argument

                ConfigureIdentificationArea();

                // Binds the designer areas to the view model elements configured above and
                // subscribes to view model element swaps.
                AttachViewModel();

                // The application area gets the DTM access, the function id and the negated lock
                // flag; the view and control templates are registered right after it.
                ConfigureApplicationArea();
                RegisterViews();
                RegisterViewControls();

                this.DtmController.UpdateDtmInfo();

                // The help button and the application area's private dialog mode both follow the
                // view model's PrivateDialogEnabled flag.
                this.ViewModel.ActionArea.ShowHelpButton = this.ViewModel.PrivateDialogEnabled;
                this._advancedApplicationArea.PrivateDialogEnabled = this.ViewModel.PrivateDialogEnabled;

                this.ConfigureToolStrip();

                // Runs last, so that the areas and all templates are in place when a node is
                // activated.
                this.SelectFirstNode();
            }
            catch (Exception e)
            {
                if (this.ViewModel != null && this.ViewModel.LogService != null)
                {
                    this.ViewModel.LogService.LogMessage(LogLevel.Error, "DemoView.OnInitialize", e.ToString());
                }
            }
        }

        /// <summary>
        /// Starts on image 0, which matches the unchecked state the temperature button begins in;
        /// the tooltips are looked up by resource key.
        /// </summary>
        private void ConfigureToolStrip()
        {
            this._cmdToggleTemperatureUnit.Image = this.imageListToolStripButtons.Images[0];

            this._cmdEnableDisableIdentification.ToolTipText = this.TextResources.TranslateText("TOOLSTRIP_ENABLEDISABLEIDENTIFICATION");
            this._cmdEnableDisableNavigation.ToolTipText = this.TextResources.TranslateText("TOOLSTRIP_ENABLEDISABLENAVIGATION");
            this._cmdToggleTemperatureUnit.ToolTipText = this.TextResources.TranslateText("TOOLSTRIP_TOGGLETEMPERATUREUNIT");
        }

        private void ConfigureIdentificationArea()
        {
            this.ViewModel.IdentificationArea.DeviceType = this.TextResources.TranslateText("IDENTIFICATION_AREA_DEVICETYPE");
        }

        #endregion

        #region Implementation - Methods - *

        /// <summary>
        /// The third argument is true when registration did not report that this control locked the
        /// data set, including when registration threw an exception.
        /// </summary>
        private void ConfigureApplicationArea()
        {
            this._advancedApplicationArea.Initialize(this.DtmAccess, this.FunctionId, !this.DataSetLockedByUs);
        }

        #endregion

        #region Implementation - Methods - Dtm

        /// <summary>
        /// Prepares the DTM to be released..
        /// </summary>
        protected override void OnPrepareToRelease()
        {
            // A null ViewModel, after an earlier release or a failed initialization, skips the
            // cleanup, but the control is still unregistered. ReleaseViewModel runs first so the
            // designer areas are unbound before the handlers and references are dropped.
            if (this.ViewModel != null)
            {
                this.ReleaseViewModel();
                this.ViewModel.ActionArea.StandardButtonActivated -= this.HandleActionAreaStandardButtonActivated;
                this.ViewModel.StatusArea.PropertyChanged -= this.HandleStatusAreaPropertyChanged;
                // Setting the field to null after disposing it stops Dispose from disposing it
                // again.
                this.UiManager.Dispose();
                this.UiManager = null;
                this.DtmController = null;
                this.ViewModel.HelpProvider.HelpRequest -= this.OnHelpRequested;
                this.ViewModel = null;
            }
            this.UnregisterDtm();
        }

        #endregion

        #region Implementation - Methods - View & Controller

        /// <summary>
        /// Enables automatic navigation and automatic navigation-element states on the new view
        /// model, and routes its help requests to OnHelpRequested.
        /// </summary>
        private void CreateViewModel(LogService logService)
        {
            this.ViewModel = new DtmUiViewModel();
            this.ViewModel.LogService = logService;

            //HELP
            this.ViewModel.HelpProvider.HelpRequest += this.OnHelpRequested;
            this.ViewModel.AutoNavigate = true;
            this.ViewModel.AutoSetNavigationElementStates = true;
        }

        /// <summary>
        /// Creates the DtmController together with the text resources, the DTM access and the view model mapper
        /// </summary>
        private void CreateDtmController()
        {
            // Is null when the DTM does not implement IParameterAccess; DtmAccess then holds null
            // parameters.
            IParameterAccess dtmParameters = this.Dtm as IParameterAccess;

            this.TextResources = new TextResources(this.Dtm, this.ViewModel.LogService);
            this.DtmAccess = new DtmAccess { DtmParameters = dtmParameters, TextResources = this.TextResources, DtmCore = this.Dtm };

            ParameterViewModelMapper mapper = new ParameterViewModelMapper(
                this.ViewModel,
                this.TextResources);

            // The controller gets the DTM, the view model, the mapper, the text resources, the
            // invoke id and the application area.
            this.DtmController = new ParameterViewDtmController(
                this.Dtm,
                this.ViewModel,
                mapper,
                this.TextResources,
                this.InvokeId,
                this._advancedApplicationArea);
        }

        /// <summary>
        /// Static, so it can run before any instance state exists. It logs at Debug level under the
        /// ProgId.
        /// </summary>
        private static LogService CreateLogService()
        {
            var retVal = new LogService();
            retVal.Initialize(LogLevel.Debug, DtmProgId);

            return retVal;
        }

        /// <summary>
        /// Each area is attached only if its view model element is non-null. The PropertyChanging
        /// and PropertyChanged subscriptions let the action and status areas follow later swaps of
        /// their elements.
        /// </summary>
        private void AttachViewModel()
        {
            if (this.ViewModel == null)
            {
                throw new InvalidOperationException("The View Model property has not been initialized before the call to AttachViewModel().");
            }

            if (this.ViewModel.ActionArea != null)
            {
                this._actionArea.AttachViewModelElement(this.ViewModel.ActionArea);
            }

            if (this.ViewModel.StatusArea != null)
            {
                this._statusArea.AttachViewModelElement(this.ViewModel.StatusArea);
            }

            if (this.ViewModel.IdentificationArea != null)
            {
                this._identificationArea.AttachViewModelElement(this.ViewModel.IdentificationArea);
            }

            this.ViewModel.PropertyChanged += this.HandleViewModelPropertyChanged;
            this.ViewModel.PropertyChanging += this.HandleViewModelPropertyChanging;
        }

        /// <summary>
        /// Reverses AttachViewModel: it unsubscribes first, so no rebinding happens while the three
        /// areas are being released.
        /// </summary>
        private void ReleaseViewModel()
        {
            this.ViewModel.PropertyChanged -= this.HandleViewModelPropertyChanged;
            this.ViewModel.PropertyChanging -= this.HandleViewModelPropertyChanging;

            this._identificationArea.ReleaseViewModelElement();
            this._actionArea.ReleaseViewModelElement();
            this._statusArea.ReleaseViewModelElement();
        }

        #endregion

        #region Implementation - Methods - Ui

        /// <summary>
        /// Defines the OK, Cancel and Apply buttons with translated captions. The help handler is
        /// hooked before SetStandardButtons; the activation handler is hooked after it.
        /// </summary>
        private void ConfigureActionArea()
        {
            List<ActionAreaStandardButtonViewModel> buttons = new List<ActionAreaStandardButtonViewModel>();

            ActionAreaStandardButtonViewModel btn = new ActionAreaStandardButtonViewModel()
            {
                Text = DtmController.TranslateText(51),// "OK"
                ButtonId = StandardActionButtonId.OK
            };

            buttons.Add(btn);

            btn = new ActionAreaStandardButtonViewModel()
            {
                Text = DtmController.TranslateText(55),// "Cancel"
                ButtonId = StandardActionButtonId.Cancel
            };

            buttons.Add(btn);

            btn = new ActionAreaStandardButtonViewModel()
            {
                Text = DtmController.TranslateText(53),// "Apply"
                ButtonId = StandardActionButtonId.Apply
            };
            buttons.Add(btn);

            this.ViewModel.ActionArea.HelpActivated += this.OnHelpRequested;

            this.ViewModel.ActionArea.SetStandardButtons(buttons);

            this.ViewModel.ActionArea.StandardButtonActivated += this.HandleActionAreaStandardButtonActivated;
        }

        /// <summary>
        /// Sets the initial data source first, then turns off diagnosis and direct mode. The
        /// explicit SetParameterStateTooltiptext call fills the text for the current state, because
        /// the PropertyChanged handler only reacts to later changes.
        /// </summary>
        private void ConfigureStatusArea()
        {
            this.UpdateDynamicStatusAreaStates();

            this.ViewModel.StatusArea.DeviceDiagnosisStateVisible = false;
            this.ViewModel.StatusArea.DirectMode = false;
            this.ViewModel.StatusArea.DirectModeText = string.Empty;

            this.ViewModel.AutoSetStatusAreaState = true; // *** using AI/AO ***
            this.ViewModel.StatusArea.PropertyChanged += HandleStatusAreaPropertyChanged;

            SetParameterStateTooltiptext();
            ViewModel.StatusArea.UserInfoVisible = true;
        }

        /// <summary>
        /// Picks one of four data sources from two flags. For example, locked by us and online
        /// gives LocalOnline, while not locked and offline gives DeviceOffline.
        /// </summary>
        private void UpdateDynamicStatusAreaStates()
        {
            try
            {
                var baseServices = this.DtmAccess.DtmCore as IDTMBaseServices;

                // Starts as false, and a null result from IsDtmOnline also counts as offline, as
                // does a DTM that does not implement IDTMBaseServices.
                bool? isDtmOnline = false;

                if (baseServices != null)
                {
                    isDtmOnline = DtmIntegration.Helper.IsDtmOnline(baseServices.GetDTMInfo());
                }

                if (this.DataSetLockedByUs)
                {
                    if (isDtmOnline.HasValue && isDtmOnline.Value)
                    {
                        // Locked by us and device online
                        this.ViewModel.StatusArea.DataSource = DataSource.LocalOnline;
                        this.ViewModel.StatusArea.DataSourceText = DtmController.TranslateText(33);
                    }
                    else
                    {
                        // Locked by us and device offline
                        this.ViewModel.StatusArea.DataSource = DataSource.LocalOffline;
                        this.ViewModel.StatusArea.DataSourceText = DtmController.TranslateText(8);
                    }
                }
                else
                {
                    if (isDtmOnline.HasValue && isDtmOnline.Value)
                    {
                        // Not locked by us but device online
                        this.ViewModel.StatusArea.DataSource = DataSource.DeviceOnline;
                        this.ViewModel.StatusArea.DataSourceText = DtmController.TranslateText(34);
                    }
                    else
                    {
                        // Not locked by us and device offline
                        this.ViewModel.StatusArea.DataSource = DataSource.DeviceOffline;
                        this.ViewModel.StatusArea.DataSourceText = DtmController.TranslateText(9);
                    }
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        #endregion

        #region Implementation - Methods - Registration

        /// <summary>
        /// The return value of RegisterActiveXControl becomes the lock flag. If the call throws, or
        /// the DTM lacks IDTMBaseServices, the flag stays false.
        /// </summary>
        private void RegisterDtm()
        {
            var dtmBase = this.Dtm as IDTMBaseServices;
            if (dtmBase != null)
            {
                try
                {
                    this.DataSetLockedByUs = dtmBase.RegisterActiveXControl(this.ProgId, this.InvokeId, this, true);
                }
                catch (Exception e)
                {
                    if (this.ViewModel != null && this.ViewModel.LogService != null)
                    {
                        this.ViewModel.LogService.LogMessage(LogLevel.Error, "DemoView.RegisterDtm", e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Registers one template for each pair of control view model type and WinForms control
        /// type; twelve pairs are registered.
        /// </summary>
        private void RegisterViewControls()
        {
            this.UiManager.RegisterControlTemplate<TextControlViewModel, FdtTextControl>(
                new WinFormsControlTemplate<TextControlViewModel, FdtTextControl>());

            this.UiManager.RegisterControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>(
                new WinFormsControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>());
            this.UiManager.RegisterControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>(
                new WinFormsControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>());
            this.UiManager.RegisterControlTemplate<CaptionControlViewModel, FdtCaptionControl>(
                new WinFormsControlTemplate<CaptionControlViewModel, FdtCaptionControl>());
            this.UiManager.RegisterControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>(
                new WinFormsControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>());
            this.UiManager.RegisterControlTemplate<ImageControlViewModel, FdtImageControl>(
                new WinFormsControlTemplate<ImageControlViewModel, FdtImageControl>());
            this.UiManager.RegisterControlTemplate<OptionControlViewModel, FdtOptionControl>(
                new WinFormsControlTemplate<OptionControlViewModel, FdtOptionControl>());
            this.UiManager.RegisterControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>(
                new WinFormsControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>());

            this.UiManager.RegisterControlTemplate<ButtonControlViewModel, FdtButtonControl>(
               new WinFormsControlTemplate<ButtonControlViewModel, FdtButtonControl>());

            this.UiManager.RegisterControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>(
               new WinFormsControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>());

            this.UiManager.RegisterControlTemplate<MultiRadioControlViewModel, MultiRadioControl>(
               new WinFormsControlTemplate<MultiRadioControlViewModel, MultiRadioControl>());
            this.UiManager.RegisterControlTemplate<TableHeaderControlViewModel, TableHeaderControl>(
               new WinFormsControlTemplate<TableHeaderControlViewModel, TableHeaderControl>());
        }

        /// <summary>
        /// Registers the generic application view and the tabbed application view templates.
        /// </summary>
        private void RegisterViews()
        {
            this.UiManager.RegisterApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
            this.UiManager.RegisterApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>(new WinFormsApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>());
        }

        #endregion

        #region Implementation - Methods - Helper

        /// <summary>
        /// Sets the enabled state of the identification area.
        /// </summary>
        /// <param name="enabled">Determines if tags of the identification area should be shown/hided</param>
        private void SetIdentificationAreaEnabledState(bool enabled)
        {
            this._identificationArea.Visible = enabled;
        }

        /// <summary>
        /// Sets the enabled state of the navigation area.
        /// </summary>
        /// <param name="enabled">Determines if the navigation area should be shown/hided</param>
        private void SetNavigationEnabledState(bool enabled)
        {
            this._advancedApplicationArea.NavigationAreaVisible = enabled;
        }

        /// <summary>
        /// Selects the first node in the navigation area.
        /// </summary>
        private void SelectFirstNode()
        {
            // Keeps two candidates: the first root as a fallback, and the first node anywhere in
            // the tree that has a view. For example, with root A (no view) whose child A1 has a
            // view, A1 is activated. If no node in the tree has a view, the first root is
            // activated; if Navigation is null or empty, nothing is activated.
            NavigationElementViewModel firstNodeWithView = null;
            NavigationElementViewModel firstNode = null;

            if (this.ViewModel.Navigation != null && this.ViewModel.Navigation.RootElements.Count > 0)
            {
                foreach (NavigationElementViewModel navigationElementViewModel in this.ViewModel.Navigation.RootElements)
                {
                    if (firstNode == null)
                    {
                        firstNode = navigationElementViewModel;
                    }

                    firstNodeWithView = this.GetFirstNodeWithView(navigationElementViewModel);

                    if (firstNodeWithView != null)
                    {
                        break;
                    }
                }
            }

            if (firstNodeWithView != null)
            {
                firstNodeWithView.Activate();
            }
            else if (firstNode != null)
            {
                firstNode.Activate();
            }
        }

        /// <summary>
        /// Gets the first node with view of the selected node in the navigation area.
        /// </summary>
        /// <param name="navigationElement">The selected navigation element</param>
        private NavigationElementViewModel GetFirstNodeWithView(NavigationElementViewModel navigationElement)
        {
            // A depth-first, pre-order search: a node with a non-empty ApplicationViewId is
            // returned before its children are looked at.
            if (navigationElement == null)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(navigationElement.ApplicationViewId))
            {
                return navigationElement;
            }

            foreach (NavigationElementViewModel childNavElement in navigationElement.ChildItems)
            {
                NavigationElementViewModel node = this.GetFirstNodeWithView(childNavElement);

                if (node != null)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs on the UI thread through Send. Exceptions from the controller are logged and kept
        /// here, while exceptions from DtmAccess.OnUpdateUi are not caught and reach the caller of
        /// Send.
        /// </summary>
        private void SynchronizedUpdateUi(object args)
        {
            UpdateUiArgs updateUiArgs = (UpdateUiArgs)args;

            // This calls into the view model to update any model elements that
            // implement IFdtObserver interface
            if (this.DtmAccess != null)
            {
                this.DtmAccess.OnUpdateUi(updateUiArgs);
            }

            if (this.DtmController != null)
            {
                try
                {
                    this.DtmController.UpdateUi(updateUiArgs);
                }
                catch (Exception e)
                {
                    if (this.ViewModel != null && this.ViewModel.LogService != null)
                    {
                        this.ViewModel.LogService.LogMessage(LogLevel.Error, "DemoView.SynchronizedUpdateUi", e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RegisterDtm, using the same invoke id and the same true flag.
        /// </summary>
        private void UnregisterDtm()
        {
            var dtmBase = this.Dtm as IDTMBaseServices;
            if (dtmBase != null)
            {
                dtmBase.UnregisterActiveXControl(this.InvokeId, true);
            }
        }
        #endregion

        #region Event Handler

        private void HandleActionAreaStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
        {
            // Button ids other than OK, Cancel and Apply are ignored; placing the default label
            // first does not change how the switch matches.
            switch (e.Id)
            {
                default:
                    break;
                case StandardActionButtonId.OK:
                    this.DtmController.OnOk();
                    break;
                case StandardActionButtonId.Cancel:
                    this.DtmController.Close();
                    break;
                case StandardActionButtonId.Apply:
                    this.DtmController.ApplyChanges();
                    break;
            }
        }

        private void HandleStatusAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to ParameterState refresh the state text.
            if (e.PropertyName == "ParameterState")
            {
                SetParameterStateTooltiptext();
            }
        }

        private void SetParameterStateTooltiptext()
        {
            // Any state not listed here clears the text.
            switch (this.ViewModel.StatusArea.ParameterState)
            {
                case ParameterState.InvalidValue:
                    {
                        this.ViewModel.StatusArea.ParameterStateText = this.DtmController.TranslateText(28);// "Error";
                        break;
                    }
                case ParameterState.Neutral:
                    {
                        this.ViewModel.StatusArea.ParameterStateText = this.DtmController.TranslateText(35);// "valid";
                        break;
                    }
                case ParameterState.ValueIsChangedByUser:
                    {
                        this.ViewModel.StatusArea.ParameterStateText = this.DtmController.TranslateText(39);// "changed";
                        break;
                    }
                case ParameterState.Download:
                    {
                        this.ViewModel.StatusArea.ParameterStateText = this.DtmController.TranslateText(38);// "download pending";
                        break;
                    }
                default:
                    {
                        this.ViewModel.StatusArea.ParameterStateText = string.Empty;
                        break;
                    }
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty property name means every property changed, so both areas are
            // rebound; the identification area is never rebound here.
            bool reinitializeAreas = string.IsNullOrEmpty(e.PropertyName);

            if (reinitializeAreas || e.PropertyName == "ActionArea")
            {
                this._actionArea.AttachViewModelElement(this.ViewModel.ActionArea);
            }

            if (reinitializeAreas || e.PropertyName == "StatusArea")
            {
                this._statusArea.AttachViewModelElement(this.ViewModel.StatusArea);
            }
        }

        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            // Works as a pair with HandleViewModelPropertyChanged: the old element is released
            // before it is replaced, and the new one is attached afterwards.
            bool reinitializeAreas = string.IsNullOrEmpty(e.PropertyName);

            if (reinitializeAreas || e.PropertyName == "ActionArea")
            {
                this._actionArea.ReleaseViewModelElement();
            }

            if (reinitializeAreas || e.PropertyName == "StatusArea")
            {
                this._statusArea.ReleaseViewModelElement();
            }
        }

        /// <summary>
        /// Shared by the help provider's HelpRequest and the action area's HelpActivated events.
        /// </summary>
        private void OnHelpRequested(object sender, EventArgs e)
        {
            this._advancedApplicationArea.OpenHelp();
        }

        private void OnEnableDisableIdentificationAreaClick(object sender, EventArgs e)
        {
            // With CheckOnClick set, the button toggles Checked before Click is raised, so Checked
            // already holds the new visibility.
            ToolStripButton tsb = sender as ToolStripButton;
            if (tsb != null)
            {
                this.SetIdentificationAreaEnabledState(tsb.Checked);
            }
        }

        private void OnEnableDisableNavigationAreaClick(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            if (tsb != null)
            {
                this.SetNavigationEnabledState(tsb.Checked);
            }
        }

        private void ToolStripButtonToggleTemperatureUnitCheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for every change of Checked. The new state goes straight to
            // DtmAccess under TOGGLE_TEMPERATURE_ID, without passing through UpdateUI or the
            // controller, and then the icon is switched between image 0 and image 1.
            bool isChecked = this._cmdToggleTemperatureUnit.Checked;
         
            //강제로 호출
            this.DtmAccess.OnUpdateUi(new UpdateUiArgs(TOGGLE_TEMPERATURE_ID, isChecked));
         
            //아이콘변경
            this._cmdToggleTemperatureUnit.Image = this.imageListToolStripButtons.Images[isChecked ? 1 : 0];
        }

        private void OnParameterViewHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // If no help could be opened, Handled stays false and the request keeps bubbling up to
            // the parent controls.
            hlpevent.Handled = this._advancedApplicationArea.OpenHelp();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// WinForms docks controls from the last added to the first. The identification area takes
        /// the top 0-83, the toolbar 83-108, the status area the bottom 715-740, the action area
        /// 667-715, and the application area fills 108-667.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ParameterView));
            this._toolStrip = new ToolStrip();
            this._cmdEnableDisableNavigation = new ToolStripButton();
            this._cmdEnableDisableIdentification = new ToolStripButton();
            this._cmdToggleTemperatureUnit = new ToolStripButton();
            this._advancedApplicationArea = new ApplicationArea();
            this._actionArea = new ActionArea();
            this._statusArea = new StatusArea();
            this._identificationArea = new CustomIdentficationArea();
            this.imageListToolStripButtons = new ImageList(this.components);
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.CanOverflow = false;
            this._toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this._toolStrip.Items.AddRange(new ToolStripItem[]
                {
                    this._cmdEnableDisableNavigation,
                    this._cmdEnableDisableIdentification,
                    this._cmdToggleTemperatureUnit
                });
            this._toolStrip.Location = new Point(0, 83);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Padding = new Padding(0);
            this._toolStrip.Size = new Size(950, 25);
            this._toolStrip.TabIndex = 1;
            // 
            // _cmdEnableDisableNavigation
            // 
            this._cmdEnableDisableNavigation.Checked = true;
            this._cmdEnableDisableNavigation.CheckOnClick = true;
            this._cmdEnableDisableNavigation.CheckState = CheckState.Checked;
            this._cmdEnableDisableNavigation.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._cmdEnableDisableNavigation.Image = ToolbarResources.NavigationArea;
            this._cmdEnableDisableNavigation.ImageScaling = ToolStripItemImageScaling.None;
            this._cmdEnableDisableNavigation.ImageTransparentColor = Color.Magenta;
            this._cmdEnableDisableNavigation.Name = "_cmdEnableDisableNavigation";
            this._cmdEnableDisableNavigation.Size = new Size(23, 22);
            this._cmdEnableDisableNavigation.Text = "Enable/Disable Navigation area";
            this._cmdEnableDisableNavigation.Click += this.OnEnableDisableNavigationAreaClick;
            // 
            // _cmdEnableDisableIdentification
            // 
            this._cmdEnableDisableIdentification.Checked = true;
            this._cmdEnableDisableIdentification.CheckOnClick = true;
            this._cmdEnableDisableIdentification.CheckState = CheckState.Checked;
            this._cmdEnableDisableIdentification.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._cmdEnableDisableIdentification.Image = ToolbarResources.IdentificationArea;
            this._cmdEnableDisableIdentification.ImageScaling = ToolStripItemImageScaling.None;
            this._cmdEnableDisableIdentification.ImageTransparentColor = Color.Magenta;
            this._cmdEnableDisableIdentification.Name = "_cmdEnableDisableIdentification";
            this._cmdEnableDisableIdentification.Size = new Size(23, 22);
            this._cmdEnableDisableIdentification.Text = "Enable/Disable Identification area";
            this._cmdEnableDisableIdentification.Click += this.OnEnableDisableIdentificationAreaClick;
            // 
            // _cmdToggleTemperatureUnit
            // 
            this._cmdToggleTemperatureUnit.CheckOnClick = true;
            this._cmdToggleTemperatureUnit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._cmdToggleTemperatureUnit.ImageTransparentColor = Color.Magenta;
            this._cmdToggleTemperatureUnit.Margin = new Padding(0, 1, 3, 1);
            this._cmdToggleTemperatureUnit.Name = "_cmdToggleTemperatureUnit";
            this._cmdToggleTemperatureUnit.Size = new Size(23, 23);
            this._cmdToggleTemperatureUnit.CheckedChanged += this.ToolStripButtonToggleTemperatureUnitCheckedChanged;
            // 
            // _advancedApplicationArea
            // 
            this._advancedApplicationArea.Dock = DockStyle.Fill;
            this._advancedApplicationArea.Location = new Point(0, 108);
            this._advancedApplicationArea.Name = "_advancedApplicationArea";
            this._advancedApplicationArea.NavigationAreaVisible = true;
            this._advancedApplicationArea.Size = new Size(950, 559);
            this._advancedApplicationArea.TabIndex = 2;
            // 
            // _actionArea
            // 
            this._actionArea.Dock = DockStyle.Bottom;
            this._actionArea.Location = new Point(0, 667);
            this._actionArea.Name = "_actionArea";
            this._actionArea.Size = new Size(950, 48);
            this._actionArea.TabIndex = 3;
            // 
            // _statusArea
            // 
            this._statusArea.Dock = DockStyle.Bottom;
            this._statusArea.Location = new Point(0, 715);
            this._statusArea.Name = "_statusArea";
            this._statusArea.Size = new Size(950, 25);
            this._statusArea.TabIndex = 4;
            this._statusArea.TabStop = false;
            // 
            // _identificationArea
            // 
            this._identificationArea.BackColor = SystemColors.Window;
            this._identificationArea.CompanyLogo = Resources.company_logo;
            this._identificationArea.DevicePicture = Resources.act20c_device;
            this._identificationArea.Dock = DockStyle.Top;
            this._identificationArea.DtmSpecificArea = null;
            this._identificationArea.Location = new Point(0, 0);
            this._identificationArea.Name = "_identificationArea";
            this._identificationArea.Size = new Size(950, 83);
            this._identificationArea.TabIndex = 0;
            this._identificationArea.TabStop = false;
            this._identificationArea.TextColor = SystemColors.ControlText;
            // 
            // imageListToolStripButtons
            // 
            this.imageListToolStripButtons.ImageStream = (ImageListStreamer)resources.GetObject("imageListToolStripButtons.ImageStream");
            this.imageListToolStripButtons.TransparentColor = Color.Transparent;
            this.imageListToolStripButtons.Images.SetKeyName(0, "Celcius.png");
            this.imageListToolStripButtons.Images.SetKeyName(1, "Fahrenheit.png");
            // 
            // ParameterView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this._advancedApplicationArea);
            this.Controls.Add(this._actionArea);
            this.Controls.Add(this._statusArea);
            this.Controls.Add(this._toolStrip);
            this.Controls.Add(this._identificationArea);
            this.DoubleBuffered = true;
            this.Name = "ParameterView";
            this.Size = new Size(950, 740);
            this.HelpRequested += this.OnParameterViewHelpRequested;
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// A minimal application view with the id "HELP_VIEW"; it is the first and only view set in
        /// OnInitialize.
        /// </summary>
        private class HelpApplicationView : ApplicationViewBaseViewModel
        {
            public HelpApplicationView()
            {
                this.ApplicationViewId = "HELP_VIEW";
            }

            public override ControlViewModel[] FindControlsByTag(string tag)
            {
                // Returns an empty array rather than null, so a tag lookup finds no controls.
                return new ControlViewModel[] { };
            }
        }

        /// <summary>
        /// Draws the company logo at the right edge of the identification area, scaled to the
        /// screen DPI.
        /// </summary>
        private class CustomIdentficationArea : IdentificationArea
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                // The scale is relative to 96 DPI. At 144 DPI the factor is 1.5, so the logo is
                // drawn at 96x96 pixels.
                float dpiY = e.Graphics.DpiY / 96f;
                float dpiX = e.Graphics.DpiX / 96f;

                Size realIdentificationAreaPictureSize = new Size((int)(64f * dpiX), (int)(64f * dpiY));
                Padding currentPicturePadding = new Padding(0, 0, 8, 0);
                // Right is in parent coordinates, and equals Width for an area docked at left 0.
                // At 96 DPI with width 950 and no padding, the left edge is 950-64-0-8 = 878.
                int currentPictureLeft = this.Right - realIdentificationAreaPictureSize.Width - this.Padding.Right - currentPicturePadding.Right;
                // Centres the logo vertically; at a height of 83 and 96 DPI, the integer division
                // gives (83-64)/2 = 9.
                int currentPictureTop = (this.Height - realIdentificationAreaPictureSize.Height) / 2;

                e.Graphics.DrawImage(
                    Resources.company_logo,
                    currentPictureLeft,
                    currentPictureTop,
                    realIdentificationAreaPictureSize.Width,
                    realIdentificationAreaPictureSize.Height);
            }
        }
    }
}
