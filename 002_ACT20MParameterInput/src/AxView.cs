/*
 * Hosts a device DTM user interface as a COM-visible ActiveX control, binding a DtmUiViewModel to
 * WinForms areas for identification, navigation, actions and status. OnInitialize runs a fixed
 * sequence: it creates the log service, the view model, the controller and the UiManager, then
 * registers with the DTM, configures the areas, attaches the view model, registers view and
 * control templates, translates labels, builds role-filtered online and offline navigation lists,
 * and activates the node named in the function-call XML. UpdateUI requests are marshalled through
 * the SynchronizationContext into SynchronizedUpdateUi, which swaps the navigation list when the
 * connection state flips. OnPrepareToRelease reverses the bindings and drops the controller, after
 * which updates are ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ACT20MParameterInput.DtmIntegration;
using ACT20MParameterInput.FdtActiveX;
using ACT20MParameterInput.ListBoxControl;
using ACT20MParameterInput.LimitsInputControl;
using ACT20MParameterInput.Properties;
using ACT20MParameterInput.PR3114Diagnose;
using ACT20MParameterInput.PR3114Identification;
using ACT20MParameterInput.PR3114Info;
using ACT20MParameterInput.PR3114Observe;
using ACT20MParameterInput.PR3114ParameterInput;
using ACT20MParameterInput.PR3114ParameterOutput;
using ACT20MParameterInput.PR3114SupplyInfo;
using ACT20MParameterInput.TempSensorType;
using Interop.dtmMANAGERSatellite_01;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using IDtmActiveXControl = Jigfdt.Fdt100.IDtmActiveXControl;

namespace ACT20MParameterInput
{
	/// <summary>
	/// The COM Guid and ProgId identify this control for registration. The ProgId string is the
	/// same one passed to the base constructor.
	/// </summary>
	[Guid("c632e736-ca17-482b-ad3f-11ab5c75f329")]
	[ComVisible(true)]
	[ProgId("ACT20MParameterInput.AxView")]
	public class AxView : FdtActiveXImpl, IUpdateUI
	{
		private const string MyGuid = "c632e736-ca17-482b-ad3f-11ab5c75f329";

		private const string MyProgId = "ACT20MParameterInput.AxView";

		/// <summary>
		/// Holds the return value of RegisterActiveXControl. ConfigureStatusArea reads it to choose
		/// between the Device and Preset data source, so RegisterDtm must run first. It stays false
		/// if registration is skipped or throws.
		/// </summary>
		private bool _dataSetLocked;

		/// <summary>
		/// Created in OnInitialize and set to null in OnPrepareToRelease. SynchronizedUpdateUi
		/// treats null as "released" and does nothing.
		/// </summary>
		private MyDtmController _dtmController;

		/// <summary>
		/// Disposed in Dispose only when it is non-null.
		/// </summary>
		private IContainer _components;

		private ToolStrip _toolStrip;

		private UiManager _uiManager;

		private StatusArea _statusArea;

		private ActionArea _actionArea;

		private AdvancedApplicationArea _advancedApplicationArea;

		private ToolStripButton _cmdEnableDisableNavigation;

		private ToolStripButton _cmdEnableDisableIdentification;

		protected internal IdentificationArea _identificationArea;
        /// <summary>
        /// Root navigation elements shown while online. This and the offline list are shallow
        /// copies of the same element objects, so translated labels appear in both.
        /// </summary>
        private List<NavigationElementViewModel> navigationElements;
        /// <summary>
        /// Root navigation elements shown while offline. SetNavigationLayout always removes at
        /// least view ids 10, 15, 16 and 17 from this list.
        /// </summary>
        private List<NavigationElementViewModel> navigationElementsOffline;

        /// <summary>
        /// Only the child controls exist after construction. The view model and controller are
        /// created later in OnInitialize, so most members cannot be used before that.
        /// </summary>
        public AxView() : base("ACT20MParameterInput.AxView")
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets the view model of the DTM.
		/// </summary>
		/// <value>The view model.</value>
		public DtmUiViewModel ViewModel { get; private set; }

		/// <summary>
		/// Send is synchronous: the caller blocks until SynchronizedUpdateUi has finished on the
		/// context's thread. reason and details travel packed in an UpdateUiArgs.
		/// </summary>
		void IUpdateUI.UpdateUI(int reason, object details)
		{
			SynchronizationContext.Send(SynchronizedUpdateUi, new UpdateUiArgs(reason, details));
		}

		protected override void OnInitialize()
		{
			try
			{
				// The log service must exist first because the view model stores it and every
				// later failure is logged through ViewModel.LogService.
				LogService logService = CreateLogService();
				CreateViewModel(logService);
				// The controller needs ViewModel and its TextResources, so it must follow
				// CreateViewModel. Every TranslateText call below depends on it.
				CreateDtmController();
				// The UiManager gets the folder of the executing assembly as its base path, plus
				// the view model's help provider and logger.
				_uiManager = new UiManager(this, ViewModel.HelpProvider, ViewModel.LogService, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
				RegisterDtm();
				// The layout is loaded from the DTM before the areas are configured and views are
				// attached, so the navigation and application views exist for the steps below.
				_dtmController.InitializeLayoutFromDtm();
				ConfigureStatusArea();
				ConfigureActionArea();
				AttachViewModel();
				RegisterViews();
				RegisterViewControls();

				_dtmController.UpdateDtmInfo();
				// The identification area's device type shows the translated catalog text rather
				// than a value read from the device.
				ViewModel.IdentificationArea.DeviceType = _dtmController.TranslateText(ResourceId.ID_FDT_CATALOG);

				TranslateNavigationElements(ViewModel.Navigation.RootElements);

				// Uses the numeric value of HELP_ID_IDENTIFICATION, as a decimal string, as the
				// help context for the identification view. The parameter-input view gets its
				// controller reference here.
				foreach (ApplicationViewBaseViewModel applicationView in ViewModel.ApplicationArea.ApplicationViews)
				{
					if (applicationView.ApplicationViewId == MyDtmController.ViewIdIdentification)
					{
						applicationView.HelpContextId = Convert.ToString(Convert.ToInt32(MyDtmController.HELP_ID.HELP_ID_IDENTIFICATION));
					}

					if (applicationView is PR3114ParameterInputViewModel)
					{
						(applicationView as PR3114ParameterInputViewModel).myDtmController = _dtmController;
					}
				}

                // Navigation must be split into online and offline lists only after labels are
                // translated and views are attached. updateNavigationViewModelElements then shows
                // the list for the current connection state, and SelectFirstNode activates a node
                // from that state.
                SetNavigationLayout();
                updateNavigationViewModelElements();
                SetDtmControllerToUi();
				SelectFirstNode();
			}
			catch (Exception exc)
			{
				// Any failure aborts the remaining steps. The control is left partly initialized
				// and only the log records why.
				ViewModel.LogService.LogMessage(LogLevel.Error, "AxView.OnInitialize", exc.ToString());
			}
		}
        
		/// <summary>
		/// Builds both navigation lists from the current roots. Offline always loses views 10, 15,
		/// 16 and 17. An observer also loses 9 offline and 9, 10 and 17 online; an operator loses
		/// 17 online. For an observer offline, the result is all roots except 9, 10, 15, 16 and 17.
		/// </summary>
		private void SetNavigationLayout()
        {
            navigationElements = new List<NavigationElementViewModel>(ViewModel.Navigation.RootElements);
            navigationElementsOffline = new List<NavigationElementViewModel>(ViewModel.Navigation.RootElements);
            RemoveFromNavigation(navigationElementsOffline, "10");
            RemoveFromNavigation(navigationElementsOffline, "15");
            RemoveFromNavigation(navigationElementsOffline, "16");
            RemoveFromNavigation(navigationElementsOffline, "17");
            if (_dtmController.IsUserObserver())
            {
                RemoveFromNavigation(navigationElementsOffline, "9");
                RemoveFromNavigation(navigationElements, "9");
                RemoveFromNavigation(navigationElements, "10");
                RemoveFromNavigation(navigationElements, "17");
            }
            if (_dtmController.IsUserOperator())
            {
                RemoveFromNavigation(navigationElements, "17");
            }
        }

         /// <summary>
         /// Looks the id up across the whole navigation and removes only the first match from
         /// itemList. Nothing changes when there is no match, when itemList is null, or when the
         /// match is not a top-level entry of the list, because List.Remove then finds nothing.
         /// </summary>
         private void RemoveFromNavigation(List<NavigationElementViewModel> itemList, string id)
            {
            NavigationElementViewModel[] foundElements;
            foundElements = ViewModel.Navigation.FindElementsByViewId(id);
            if (foundElements.Length > 0)
            {
                if (itemList != null)
                {
                    itemList.Remove(foundElements[0]);
                }
            }

        }

        /// <summary>
        /// Replaces the built-in English labels with translated text, recursing into child items.
        /// Labels are matched first. Only if no label matches are view ids 17 and 18 checked,
        /// because the chain is if/else. Elements matching neither keep their label.
        /// </summary>
        private void TranslateNavigationElements(ReadOnlyCollection<NavigationElementViewModel> navCollection)
		{
			foreach (NavigationElementViewModel navItem in navCollection)
			{
				if (navItem.Label == "Information")
				{
					navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Information);
				}
				else if (navItem.Label == "Identification")
				{
					navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Identification);
				}
				else if (navItem.Label == "Parameters (Online)")
				{
					navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Parameters_Online);
				}
				else if (navItem.Label == "Parameters (Offline)")
				{
					navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Parameters_Offline);
				}
				else if (navItem.Label == "Observe")
				{
					navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Observe);
				}
				else if (navItem.Label == "Diagnosis")
				{
					navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Diagnosis);
				}
                else if (navItem.Label == "Input")
                {
                    navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Input);
                }
                else if (navItem.Label == "Output")
                {
                    navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Output);
                }
                else if (navItem.ApplicationViewId == "17")
				{
					navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Supply_Info);
				}
				else if (navItem.ApplicationViewId == "18")
				{
					navItem.Label = _dtmController.TranslateText(ResourceId.ID_Navigation_Device_Info);
				}
				if (navItem.ChildItems != null)
				{
					TranslateNavigationElements(navItem.ChildItems);
				}
			}
		}

		/// <summary>
		/// Picks the list by the controller's connection state and installs it as the navigation
		/// roots. The tree is expanded again afterwards so the swapped list shows fully expanded.
		/// </summary>
		private void updateNavigationViewModelElements()
		{
			bool isOnline = _dtmController.ViewModel.StatusArea.ConnectionState == ConnectionState.Online;
			ViewModel.Navigation.SetRootElements(isOnline ? navigationElements : navigationElementsOffline);
			_advancedApplicationArea.NavigationArea.ExpandAll();
		}

		/// <summary>
		/// The null check makes a second call a no-op. ReleaseViewModel runs first because it still
		/// needs the area controls and the controller. ViewModel is cleared last because every
		/// preceding line dereferences it.
		/// </summary>
		protected override void OnPrepareToRelease()
		{
			if (ViewModel != null)
			{
				ReleaseViewModel();
				ViewModel.ActionArea.StandardButtonActivated -= HandleActionAreaStandardButtonActivated;
				ViewModel.StatusArea.PropertyChanged -= HandleStatusAreaPropertyChanged;
				ViewModel.ActionControlClicked -= HandleViewModelActionControlClicked;
				_uiManager.Dispose();
				_uiManager = null;
				_dtmController = null;
				ViewModel.HelpProvider.HelpRequest -= HandleHelpRequest;
				ViewModel = null;
			}
		}

		/// <summary>
		/// AutoNavigate and AutoSetNavigationElementStates let the view model drive navigation
		/// itself. The help and action-click handlers are detached again in OnPrepareToRelease.
		/// </summary>
		private void CreateViewModel(LogService logService)
		{
			ViewModel = new DtmUiViewModel();
			ViewModel.LogService = logService;
			ViewModel.HelpProvider.HelpRequest += HandleHelpRequest;
			ViewModel.AutoNavigate = true;
			ViewModel.AutoSetNavigationElementStates = true;
			ViewModel.ActionControlClicked += HandleViewModelActionControlClicked;
		}

		private void CreateDtmController()
		{
			// One TextResources instance is shared by the mapper and the controller, so both
			// translate through the same DTM text source.
			TextResources textResources = new TextResources(base.Dtm, ViewModel.LogService);
			MyViewModelMapper viewModelMapper = new MyViewModelMapper(ViewModel, textResources);
			_dtmController = new MyDtmController(base.Dtm, ViewModel, viewModelMapper, textResources, base.InvokeId);
		}

		private LogService CreateLogService()
		{
			LogService logService = new LogService();
			// Logs every level under the control's ProgId name.
			logService.Initialize(LogLevel.All, "ACT20MParameterInput.AxView");
			return logService;
		}

		/// <summary>
		/// CheckOnClick flips Checked before Click fires, so Checked already holds the new
		/// visibility.
		/// </summary>
		private void _cmdEnableDisableIdentification_Click(object sender, EventArgs e)
		{
			ToolStripButton toolStripButton = sender as ToolStripButton;
			if (toolStripButton != null)
			{
				SetIdentificationAreaEnabledState(toolStripButton.Checked);
			}
		}

		private void _cmdEnableDisableNavigation_Click(object sender, EventArgs e)
		{
			ToolStripButton toolStripButton = sender as ToolStripButton;
			if (toolStripButton != null)
			{
				SetNavigationEnabledState(toolStripButton.Checked);
			}
		}

		/// <summary>
		/// Throws if called before CreateViewModel. Each WinForms area is bound only when its
		/// view-model part exists. The PropertyChanging and PropertyChanged subscriptions let a
		/// later replacement of a part be unbound and rebound.
		/// </summary>
		private void AttachViewModel()
		{
			if (ViewModel == null)
			{
				throw new InvalidOperationException("The ViewModel property has not been initialized before the call to AttachViewModel().");
			}
			if (ViewModel.ApplicationArea != null)
			{
				_advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
			}
			if (ViewModel.Navigation != null)
			{
				_advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
			}
			if (ViewModel.ActionArea != null)
			{
				_actionArea.AttachViewModelElement(ViewModel.ActionArea);
			}
			if (ViewModel.StatusArea != null)
			{
				_statusArea.AttachViewModelElement(ViewModel.StatusArea);
			}
			if (ViewModel.IdentificationArea != null)
			{
				_identificationArea.AttachViewModelElement(ViewModel.IdentificationArea);
			}
			ViewModel.PropertyChanged += HandleViewModelPropertyChanged;
			ViewModel.PropertyChanging += HandleViewModelPropertyChanging;
		}

		/// <summary>
		/// Unhooks the property handlers before releasing the areas, then disposes the controller.
		/// It relies on the area controls and _dtmController still being set, so it must precede
		/// the nulling in OnPrepareToRelease.
		/// </summary>
		private void ReleaseViewModel()
		{
			ViewModel.PropertyChanged -= HandleViewModelPropertyChanged;
			ViewModel.PropertyChanging -= HandleViewModelPropertyChanging;
			_identificationArea.ReleaseViewModelElement();
			_actionArea.ReleaseViewModelElement();
			_statusArea.ReleaseViewModelElement();
			_advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
			_advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
			_dtmController.Dispose();
		}

		/// <summary>
		/// Sets up the OK, Cancel and Apply standard buttons, in that order, with translated text.
		/// HandleActionAreaStandardButtonActivated handles their clicks.
		/// </summary>
		private void ConfigureActionArea()
		{
			List<ActionAreaStandardButtonViewModel> list = new List<ActionAreaStandardButtonViewModel>();
			ActionAreaStandardButtonViewModel actionAreaStandardButtonViewModel = new ActionAreaStandardButtonViewModel
			{
				Text = _dtmController.TranslateText(ResourceId.ID_Buttons_Ok),
				ButtonId = StandardActionButtonId.OK
			};
			list.Add(actionAreaStandardButtonViewModel);
			actionAreaStandardButtonViewModel = new ActionAreaStandardButtonViewModel
			{
				Text = _dtmController.TranslateText(ResourceId.ID_Buttons_Cancel),
				ButtonId = StandardActionButtonId.Cancel
			};
			list.Add(actionAreaStandardButtonViewModel);
			actionAreaStandardButtonViewModel = new ActionAreaStandardButtonViewModel
			{
				Text = _dtmController.TranslateText(ResourceId.ID_Buttons_Apply),
				ButtonId = StandardActionButtonId.Apply
			};
			list.Add(actionAreaStandardButtonViewModel);
			// At this point the variable refers to the Apply button, so only Apply starts
			// disabled.
			actionAreaStandardButtonViewModel.Enabled = false;
			ViewModel.ActionArea.ShowHelpButton = true;
			ViewModel.ActionArea.SetStandardButtons(list);
			ViewModel.ActionArea.StandardButtonActivated += HandleActionAreaStandardButtonActivated;
		}

		private void ConfigureStatusArea()
		{
			// A locked data set is shown as coming from the device. Otherwise it is shown as
			// preset data.
			if (_dataSetLocked)
			{
				ViewModel.StatusArea.DataSource = DataSource.Device;
				ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(ResourceId.ID_Status_DataSource_Locked);
			}
			else
			{
				ViewModel.StatusArea.DataSource = DataSource.Preset;
				ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(ResourceId.ID_Status_DataSource_NotLocked);
			}
			// The diagnosis indicator always starts as Ok. AutoSetStatusAreaState hands later
			// updates of the status area to the view model.
			ViewModel.StatusArea.DeviceDiagnosisStateVisible = true;
			ViewModel.StatusArea.DeviceDiagnosisState = DeviceDiagnosisState.Ok;
			ViewModel.StatusArea.DeviceDiagnosisStateText = _dtmController.TranslateText(ResourceId.ID_Status_DeviceDiagnosisString_Ok);
			ViewModel.StatusArea.DirectMode = false;
			ViewModel.StatusArea.DirectModeText = string.Empty;
			ViewModel.AutoSetStatusAreaState = true;
			ViewModel.StatusArea.PropertyChanged += HandleStatusAreaPropertyChanged;
			ViewModel.StatusArea.UserInfoVisible = true;
		}

		private void RegisterDtm()
		{
			// Registration happens only when the DTM implements IDTMBaseServices. Otherwise
			// _dataSetLocked stays false and the status area shows preset data.
			IDTMBaseServices iDTMBaseServices = base.Dtm as IDTMBaseServices;
			if (iDTMBaseServices != null)
			{
				try
				{
					_dataSetLocked = iDTMBaseServices.RegisterActiveXControl(base.ProgId, base.InvokeId, this, true);
				}
				catch (Exception exc)
				{
					ViewModel.LogService.LogMessage(LogLevel.Error, "AxView.RegisterDtm", exc.ToString());
				}
			}
		}

		/// <summary>
		/// Maps each control view-model type to the WinForms control that renders it, including the
		/// project's own temperature-sensor, range and list-box controls.
		/// </summary>
		private void RegisterViewControls()
		{
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<TextControlViewModel, FdtTextControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<CaptionControlViewModel, FdtCaptionControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<ImageControlViewModel, FdtImageControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<OptionControlViewModel, FdtOptionControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<ButtonControlViewModel, FdtButtonControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<TempSensorTypeViewModel, TempSensorTypeControlUi>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<RangeControlViewModel, RangeControlUi>());
			_uiManager.RegisterControlTemplate(new WinFormsControlTemplate<ListBoxControlViewModel, ListBoxControlUi>());
		}

		/// <summary>
		/// Maps each application view-model type to its WinForms view. The generic views cover
		/// layouts without a dedicated UI.
		/// </summary>
		private void RegisterViews()
		{
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>());
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<PR3114ParameterInputViewModel, PR3114ParameterInputUi>());
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<PR3114ParameterOutputViewModel, PR3114ParameterOutputUi>());
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<PR3114ObserveViewModel, PR3114ObserveUi>());
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<PR3114InfoViewModel, PR3114InfoUi>());
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<PR3114DiagnoseViewModel, PR3114DiagnoseUi>());
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<PR3114SupplyInfoViewModel, PR3114SupplyInfoUi>());
			_uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<PR3114IdentificationViewModel, PR3114IdentificationUi>());
		}

		private void SetIdentificationAreaEnabledState(bool enabled)
		{
			_identificationArea.Visible = enabled;
		}

		private void SetNavigationEnabledState(bool enabled)
		{
			_advancedApplicationArea.NavigationAreaVisible = enabled;
		}

        /// <summary>
        /// Starts with the first root element and replaces it with the first element whose view id
        /// equals the requested function id. For example, with no functionId attribute the id is
        /// "0", and the first root is activated unless some element has view id "0". Nothing is
        /// activated when there are no roots.
        /// </summary>
        private void SelectFirstNode()
		{
			string calledFunctionId = GetCalledFunctionId();
			if (ViewModel.Navigation != null && ViewModel.Navigation.RootElements.Count > 0)
			{
				NavigationElementViewModel navigationElementViewModel = ViewModel.Navigation.RootElements[0];
				NavigationElementViewModel[] foundElements = ViewModel.Navigation.FindElementsByViewId(calledFunctionId);
				if (foundElements != null && foundElements.Length > 0)
				{
					navigationElementViewModel = foundElements[0];
				}
				if (navigationElementViewModel != null)
				{
					navigationElementViewModel.Activate();
				}
			}
		}


		/// <summary>
		/// Reads the function id from base.FunctionCall. With XmlResolver set to null, no external
		/// resources are resolved. The attribute is looked up by its qualified name on the first
		/// child of the document element. "0" is returned when the child or the attribute is
		/// missing. Malformed XML makes LoadXml throw, which OnInitialize catches and logs.
		/// </summary>
		private string GetCalledFunctionId()
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(base.FunctionCall);
			XmlNode firstChild = xmlDocument.DocumentElement.FirstChild;
			if (firstChild == null)
			{
				return "0";
			}
			XmlAttribute functionIdAttribute = firstChild.Attributes == null ? null : firstChild.Attributes["func:functionId"];
			if (functionIdAttribute == null)
			{
				return "0";
			}
			return functionIdAttribute.InnerText;
		}

		/// <summary>
		/// Runs on the UI context. It compares the connection state before and after the controller
		/// applies the update. Only a change swaps the navigation list. For example, Online before
		/// and Offline after switches to the offline list and then closes the online views.
		/// </summary>
		private void SynchronizedUpdateUi(object args)
		{
			UpdateUiArgs updateUiArgs = (UpdateUiArgs)args;
			if (_dtmController == null)
			{
				return;
			}
			try
			{
				bool wasOnline = _dtmController.ViewModel.StatusArea.ConnectionState == ConnectionState.Online;
				_dtmController.UpdateUi(updateUiArgs);
				bool isOnline = _dtmController.ViewModel.StatusArea.ConnectionState == ConnectionState.Online;
				if (!wasOnline.Equals(isOnline))
				{
					updateNavigationViewModelElements();
					if (!isOnline)
					{
						_dtmController.CloseOnlineViews();
					}
				}
			}
			catch (Exception exc)
			{
				ViewModel.LogService.LogMessage(LogLevel.Error, "AxView.SynchronizedUpdateUi", exc.ToString());
			}
		}

		/// <summary>
		/// Routes the three standard buttons to the controller. Help is not handled here; it
		/// arrives through HandleHelpRequest.
		/// </summary>
		private void HandleActionAreaStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
		{
			MyDtmController dtmController = _dtmController;
			switch (e.Id)
			{
				case StandardActionButtonId.OK:
					dtmController.OnOk();
					break;
				case StandardActionButtonId.Cancel:
					dtmController.CancelChanges();
					break;
				case StandardActionButtonId.Apply:
					dtmController.ApplyChanges();
					break;
			}
		}

		/// <summary>
		/// Forwards the help context id from the help provider to the controller.
		/// </summary>
		private void HandleHelpRequest(object sender, OnlineHelpRequestedEventArgs e)
		{
			MyDtmController dtmController = _dtmController;
			dtmController.OnHelpRequest(e.HelpContextId);
		}

		/// <summary>
		/// Reacts only to ParameterState changes. Loading maps to the "uploading" text and Saving
		/// to the "downloading" text. Cleared and Neutral get their own texts, and any other state
		/// clears the text.
		/// </summary>
		private void HandleStatusAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ParameterState")
			{
				switch (ViewModel.StatusArea.ParameterState)
				{
					case ParameterState.Loading:
						ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(ResourceId.ID_Status_ParameterState_Uploading);
						break;
					case ParameterState.Saving:
						ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(ResourceId.ID_Status_ParameterState_Downloading);
						break;
					case ParameterState.Cleared:
						ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(ResourceId.ID_Status_ParameterState_Cleared);
						break;
					case ParameterState.Neutral:
						ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(ResourceId.ID_Status_ParameterState_Ok);
						break;
					default:
						ViewModel.StatusArea.ParameterStateText = string.Empty;
						break;
				}
			}
		}

		private void HandleViewModelActionControlClicked(object sender, ActionControlClickedEventArgs e)
		{
		}

		/// <summary>
		/// Rebinds each area whose view-model part was replaced. A null or empty property name
		/// means all parts changed.
		/// </summary>
		private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			bool allProperties = string.IsNullOrEmpty(e.PropertyName);
			if (allProperties || e.PropertyName == "ApplicationArea")
			{
				_advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
			}
			if (allProperties || e.PropertyName == "Navigation")
			{
				_advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
			}
			if (allProperties || e.PropertyName == "ActionArea")
			{
				_actionArea.AttachViewModelElement(ViewModel.ActionArea);
			}
			if (allProperties || e.PropertyName == "StatusArea")
			{
				_statusArea.AttachViewModelElement(ViewModel.StatusArea);
			}
		}

		/// <summary>
		/// Unbinds each area before its view-model part is replaced, pairing with
		/// HandleViewModelPropertyChanged. A null or empty name releases all four areas.
		/// </summary>
		private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
		{
			bool allProperties = string.IsNullOrEmpty(e.PropertyName);
			if (allProperties || e.PropertyName == "ApplicationArea")
			{
				_advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
			}
			if (allProperties || e.PropertyName == "Navigation")
			{
				_advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
			}
			if (allProperties || e.PropertyName == "ActionArea")
			{
				_actionArea.ReleaseViewModelElement();
			}
			if (allProperties || e.PropertyName == "StatusArea")
			{
				_statusArea.ReleaseViewModelElement();
			}
		}

		/// <summary>
		/// Gives every application view of type MyApplicationViewViewModel a reference to the
		/// controller. Other view types are left untouched.
		/// </summary>
		private void SetDtmControllerToUi()
		{
			int count = _dtmController.ViewModel.ApplicationArea.ApplicationViews.Count;
			for (int i = 0; i < count; i++)
			{
				ApplicationViewBaseViewModel applicationViewViewModel = _dtmController.ViewModel.ApplicationArea.ApplicationViews[i];
				if (applicationViewViewModel is MyApplicationViewViewModel)
				{
					((MyApplicationViewViewModel)applicationViewViewModel).myDtmController = _dtmController;
				}
			}
		}

		/// <summary>
		/// Disposes _components only on an explicit dispose, then lets the base class release the
		/// rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _components != null)
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed layout: identification area docked at the top, toolbar below it, status
		/// and action areas docked at the bottom, and the advanced application area filling the
		/// rest. Both toolbar buttons start checked, matching the initially visible areas.
		/// </summary>
		private void InitializeComponent()
		{
			this._toolStrip = new System.Windows.Forms.ToolStrip();
			this._cmdEnableDisableNavigation = new System.Windows.Forms.ToolStripButton();
			this._cmdEnableDisableIdentification = new System.Windows.Forms.ToolStripButton();
			this._advancedApplicationArea = new SydaRio.DtmManager.DtmUi.WinFormsControls.AdvancedApplicationArea();
			this._actionArea = new SydaRio.DtmManager.DtmUi.WinFormsControls.ActionArea();
			this._statusArea = new SydaRio.DtmManager.DtmUi.WinFormsControls.StatusArea();
			this._identificationArea = new SydaRio.DtmManager.DtmUi.WinFormsControls.IdentificationArea();
			this.SuspendLayout();
			// 
			// _toolStrip
			// 
			this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._cmdEnableDisableNavigation,
            this._cmdEnableDisableIdentification});
			this._toolStrip.Location = new System.Drawing.Point(0, 83);
			this._toolStrip.Name = "_toolStrip";
			this._toolStrip.Padding = new System.Windows.Forms.Padding(0);
			this._toolStrip.Size = new System.Drawing.Size(755, 25);
			this._toolStrip.TabIndex = 1;
			// 
			// _cmdEnableDisableNavigation
			// 
			this._cmdEnableDisableNavigation.Checked = true;
			this._cmdEnableDisableNavigation.CheckOnClick = true;
			this._cmdEnableDisableNavigation.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cmdEnableDisableNavigation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._cmdEnableDisableNavigation.Image = global::ACT20MParameterInput.ToolbarResources.NavigationArea;
			this._cmdEnableDisableNavigation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this._cmdEnableDisableNavigation.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._cmdEnableDisableNavigation.Name = "_cmdEnableDisableNavigation";
			this._cmdEnableDisableNavigation.Size = new System.Drawing.Size(23, 22);
			this._cmdEnableDisableNavigation.Text = "Enable/Disable Navigation Area";
			this._cmdEnableDisableNavigation.Click += new System.EventHandler(this._cmdEnableDisableNavigation_Click);
			// 
			// _cmdEnableDisableIdentification
			// 
			this._cmdEnableDisableIdentification.Checked = true;
			this._cmdEnableDisableIdentification.CheckOnClick = true;
			this._cmdEnableDisableIdentification.CheckState = System.Windows.Forms.CheckState.Checked;
			this._cmdEnableDisableIdentification.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._cmdEnableDisableIdentification.Image = global::ACT20MParameterInput.ToolbarResources.IdentificationArea;
			this._cmdEnableDisableIdentification.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this._cmdEnableDisableIdentification.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._cmdEnableDisableIdentification.Name = "_cmdEnableDisableIdentification";
			this._cmdEnableDisableIdentification.Size = new System.Drawing.Size(23, 22);
			this._cmdEnableDisableIdentification.Text = "Enable/Disable Identification Area";
			this._cmdEnableDisableIdentification.Click += new System.EventHandler(this._cmdEnableDisableIdentification_Click);
			// 
			// _advancedApplicationArea
			// 
			this._advancedApplicationArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this._advancedApplicationArea.Location = new System.Drawing.Point(0, 108);
			this._advancedApplicationArea.Name = "_advancedApplicationArea";
			this._advancedApplicationArea.NavigationAreaVisible = true;
			this._advancedApplicationArea.Size = new System.Drawing.Size(755, 185);
			this._advancedApplicationArea.TabIndex = 2;
			// 
			// _actionArea
			// 
			this._actionArea.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._actionArea.Location = new System.Drawing.Point(0, 293);
			this._actionArea.Name = "_actionArea";
			this._actionArea.Size = new System.Drawing.Size(755, 48);
			this._actionArea.TabIndex = 3;
			// 
			// _statusArea
			// 
			this._statusArea.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._statusArea.Location = new System.Drawing.Point(0, 341);
			this._statusArea.Name = "_statusArea";
			this._statusArea.Size = new System.Drawing.Size(755, 25);
			this._statusArea.TabIndex = 4;
			this._statusArea.TabStop = false;
			// 
			// _identificationArea
			// 
			this._identificationArea.BackColor = System.Drawing.Color.Transparent;
			this._identificationArea.BackgroundImage = global::ACT20MParameterInput.Properties.Resources.ident_background;
			this._identificationArea.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this._identificationArea.CompanyLogo = global::ACT20MParameterInput.Properties.Resources.w_kralle;
			this._identificationArea.CompanyLogoSizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._identificationArea.DevicePicture = global::ACT20MParameterInput.Properties.Resources.ACT20M_UI_AO_300x300_transparent;
			this._identificationArea.Dock = System.Windows.Forms.DockStyle.Top;
			this._identificationArea.DtmSpecificArea = null;
			this._identificationArea.Location = new System.Drawing.Point(0, 0);
			this._identificationArea.Name = "_identificationArea";
			this._identificationArea.Size = new System.Drawing.Size(755, 83);
			this._identificationArea.TabIndex = 0;
			this._identificationArea.TabStop = false;
			// 
			// AxView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this._advancedApplicationArea);
			this.Controls.Add(this._actionArea);
			this.Controls.Add(this._statusArea);
			this.Controls.Add(this._toolStrip);
			this.Controls.Add(this._identificationArea);
			this.Name = "AxView";
			this.Size = new System.Drawing.Size(755, 366);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
