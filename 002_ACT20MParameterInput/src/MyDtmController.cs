/*
 * Connects the DTM UI view model to the DTM for the parameter, observe, diagnosis and factory
 * settings views. User edits go to the DTM as keyed items through SetItemToDtm and are read back
 * through GetItemFromDtm, then fed into UpdateUi so the views show the DTM's values. OnUpdateUi
 * lets the base controller handle a reason first and only then checks the local reason codes. A
 * 500 ms Windows Forms timer polls the DTM while the observe or diagnosis view is shown.
 * Navigation switches it on; cancel, CloseOnlineViews, a status change away from Online and
 * Dispose switch it off.
 */
using ACT20MParameterInput.DtmIntegration;
using ACT20MParameterInput.DtmIntegration.Mapping;
using ACT20MParameterInput.FdtActiveX;
using ACT20MParameterInput.PR3114ParameterInput;
using ACT20MParameterInput.PR3114ParameterOutput;
using ACT20MParameterInput.PR3114Observe;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;

using System.Windows.Forms;


namespace ACT20MParameterInput
{
    internal partial class MyDtmController : DtmController
    {
        /// <summary>
        /// These reason codes are matched against UpdateUiArgs.Reason in OnUpdateUi after the base
        /// class declines an update.
        /// </summary>
        private const int UpdateReasonLoadLayout = 130;
        private const int UpdateReasonUpdateViewData = 100;
        private const int UpdateReasonUpdateParameterObserve = 150;
        /// <summary>
        /// These prefixes are joined with a control's Tag to form per-parameter item keys. For
        /// example, tag TAG_SerialNumber gives SetValue::TAG_SerialNumber and
        /// GetValue::TAG_SerialNumber.
        /// </summary>
        private const string ItemKeySetValue = "SetValue::";
        private const string ItemKeyGetValue = "GetValue::";
        protected const string ItemkeyApplyAll = "ApplyAllChanges";
        protected const string ItemKeyInputDataSetOnline = "InputDataSetOnline";
        protected const string ItemKeyInputDataSetOffline = "InputDataSetOffline";
        protected const string ItemKeyOutputDataSetOnline = "OutputDataSetOnline"; //not yet used!
        protected const string ItemKeyOutputDataSetOffline = "OutputDataSetOffline"; //not yet used!
        protected const string ItemKeyFactorySettingsFunctionCall = "FactorySettingsFunctionCall";

        // View IDs
        public const string ViewIdInformation = "1";
        /// <summary>
        /// View ids are compared as strings with CurrentViewId and ApplicationViewId. The VIEW_ID
        /// enum below repeats most of them as numbers but has no members for 9, 10 and 17.
        /// </summary>
        public const string ViewIdIdentification = "2";
        public const string ViewIdParameterInputOffline = "3";    // Measured value - Parameter (Input tab)
        public const string ViewIdParameterInputOnline = "13";    // Measured value - Parameter (Input tab) -online
        public const string ViewIdParameterOutputOffline = "4";   // Measured value - Parameter (Output tab)
        public const string ViewIdParameterOutputOnline = "14";   // Measured value - Parameter (Output tab) -online
        public const string ViewIdParameterOffline = "9";
        public const string ViewIdParameterOnline = "10";
        public const string ViewIdObserve = "15";
        public const string ViewIdDiagnosis = "16";
        public const string ViewIdAdditionalFunc = "17";
        public const string ViewIdFactorySettings = "18";

        /// <summary>
        /// As a Windows Forms timer, its Tick runs on the UI thread, so the handler can touch the
        /// view model directly.
        /// </summary>
        private Timer mOnlineTimer;


        public enum HELP_ID
        {
            HELP_ID_INFORMATION = 10000,
            HELP_ID_IDENTIFICATION = 10100,
            HELP_ID_PARAMETER_COMMON = 10300,
            HELP_ID_PARAMETER_IN = 10301,
            HELP_ID_PARAMETER_OUT = 10302,
            HELP_ID_OBSERVE = 10505,
            HELP_ID_DIAGNOSE = 10600,
            HELP_ID_ADDITIONAL = 10700,
            HELP_ID_CBX_200 = 12000
        };

        public enum VIEW_ID
        {
            Information = 1,
            Identification = 2,
            ParameterInputOffline = 3,	//Measured value - Parameter (Input tab)
            ParameterInputOnline = 13,	//Measured value - Parameter (Input tab) - online
            ParameterOutputOffline = 4,	//Measured value - Parameter (Output tab)
            ParameterOutputOnline = 14,	//Measured value - Parameter (Output tab) - online
            Observe = 15,
            Diagnosis = 16,
            FactorySettings = 18
        };

        /// <summary>
        /// The timer starts disabled with a 500 ms interval, and only OnNavigationElementActivated
        /// turns it on.
        /// </summary>
        public MyDtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources, string invokeId)
            : base(dtm, viewModel, viewModelMapper, textResources)
        {
            InvokeId = invokeId;
            mOnlineTimer = new Timer();
            mOnlineTimer.Interval = 500;
            mOnlineTimer.Enabled = false;
            mOnlineTimer.Tick += OnlineTimer_Tick;
        }

        public string InvokeId { get; private set; }

        /// <summary>
        /// Applies only when a current view exists and is not in the InvalidValue state. Otherwise
        /// nothing is written and the apply button keeps its state.
        /// </summary>
        public void ApplyChanges()
        {
            ApplicationViewBaseViewModel viewModel = ViewModel.ApplicationArea.FindCurrentView();
            if (viewModel != null && viewModel.State != ParameterState.InvalidValue)
            {
                // The apply item is written before the data set is reread, so the refresh shows
                // the values the DTM returns after applying. The apply button then stays disabled
                // until the next valid edit.
                SetItemToDtm(ItemkeyApply, ViewModel.ApplicationArea.CurrentViewId);
                UpdateUi(new UpdateUiArgs(UpdateReasonUpdateViewData, GetItemFromDtm<string>(ItemkeyDataSet)));
                enableApplyButton(false);
             }
        }

        /// <summary>
        /// Sends the cancel item, asks the DTM to close this UI by invoke id and stops polling. A
        /// CloseRequest failure is logged as an error and not rethrown, and the timer is stopped
        /// either way.
        /// </summary>
        public void CancelChanges()
        {
            SetItemToDtm(ItemkeyCancel, string.Empty);
           

            IDTMBaseServices parmMgmntClient = Dtm as IDTMBaseServices;
            if (parmMgmntClient != null)
            {
                try
                {
                    parmMgmntClient.CloseRequest(InvokeId);
                }
                catch (Exception ex)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "MyDtmController.CancelChanges", ex.ToString());
                }
            }
            mOnlineTimer.Enabled = false;
        }

        /// <summary>
        /// A single view in the InvalidValue state aborts OK entirely: nothing is applied and no
        /// close is requested.
        /// </summary>
        public void OnOk()
        {
            foreach (var view in ViewModel.ApplicationArea.ApplicationViews)
            {
                if (view.State == ParameterState.InvalidValue)
                    return;
            }

            // Changes are applied before the close request. A close failure is logged as an error
            // and not rethrown.
            SetItemToDtm(ItemkeyApplyAll, ViewModel.ApplicationArea.CurrentViewId);

            IDTMBaseServices parmMgmntClient = Dtm as IDTMBaseServices;
            if (parmMgmntClient != null)
            {
                try
                {
                    parmMgmntClient.CloseRequest(InvokeId);
                }
                catch (Exception ex)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "MyDtmController.OnOk", ex.ToString());
                }
            }
            
            
        }
        
        /// <summary>
        /// Keeps the current view if it is the information, identification or an offline parameter
        /// view, and otherwise falls back to identification. For example, leaving Observe (15)
        /// activates view 2. Polling and the communication indicator are then switched off.
        /// </summary>
        public void CloseOnlineViews()
        {
            string currentViewId = ViewModel.ApplicationArea.CurrentViewId;
            if(currentViewId == ViewIdParameterInputOffline || currentViewId == ViewIdParameterOutputOffline || currentViewId == ViewIdParameterOffline || currentViewId == ViewIdIdentification || currentViewId == ViewIdInformation)
                RestoreView(currentViewId);
            else
                RestoreView(ViewIdIdentification);


            mOnlineTimer.Enabled = false;
            ViewModel.StatusArea.CommunicationInProgress = false;
        }

        public void OnHelpRequest(string helpKey)
        {
            SetItemToDtm(ItemkeyHelp, helpKey);
        }

        /// <summary>
        /// Returns the user level
        /// </summary>
        /// <returns></returns>
        public string GetUserLevel()
        {
            return ViewModel.StatusArea.UserInfo;
        }

        /// <summary>
        /// Both checks compare the user info text exactly and case-sensitively, so any other text
        /// or null gives false.
        /// </summary>
        public bool IsUserObserver()
        {
            return (GetUserLevel() == "observer");
        }

        public bool IsUserOperator()
        {
            return (GetUserLevel() == "operator");
        }

        /// <summary>
        /// A valid value is written under SetValue::Tag. The DTM's value is then read back under
        /// GetValue::Tag and fed to UpdateUi as view data, so the view shows what the DTM returns.
        /// </summary>
        protected override void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            if (parameterControlViewModel.Valid)
            {
                string itemKey = string.Format("{0}{1}", ItemKeySetValue, parameterControlViewModel.Tag);
                SetItemToDtm(itemKey, parameterControlViewModel.ConvertValueToString());

                itemKey = string.Format("{0}{1}", ItemKeyGetValue, parameterControlViewModel.Tag);
                string updatedValue = GetItemFromDtm<string>(itemKey);
                UpdateUi(new UpdateUiArgs(UpdateReasonUpdateViewData, updatedValue));

                // A null or empty SemanticError counts as no error.
                bool semanticOk = parameterControlViewModel.SemanticError == string.Empty || parameterControlViewModel.SemanticError == null;

                // The apply button changes only for a modified control, so a valid but unmodified
                // value leaves it as it was. Any invalid value disables it.
                if(parameterControlViewModel.Modified)
                    enableApplyButton(semanticOk);
            }
            else //not valid
            {
                enableApplyButton(false);
                }

        }

        /// <summary>
        /// Sets Enabled on every standard button whose id is Apply and leaves the others alone.
        /// With no Apply button this does nothing.
        /// </summary>
        private void enableApplyButton(bool enable)
        {
            var buttons = ViewModel.ActionArea.StandardButtons;
            foreach (var button in buttons)
            {
                if(button.ButtonId.Equals(StandardActionButtonId.Apply))
                    button.Enabled = enable;
            }
        }

        /// <summary>
        /// The base class gets the first chance; when it handles the update, the local reasons are
        /// not examined. The one exception is a DtmStatusChanged update with a connection other
        /// than Online, which stops polling.
        /// </summary>
        protected override bool OnUpdateUi(UpdateUiArgs args)
        {
            System.Console.WriteLine("\nOnUpdateUi "+args.Details);
            if (base.OnUpdateUi(args))
            {
                
                if (args.Reason == Constants.UpdateReason.DtmStatusChanged)
                {
                    if (ViewModel.StatusArea.ConnectionState != ConnectionState.Online)
                    {
                        mOnlineTimer.Enabled = false;
                    }
                }
                return true;
            }

            // View data is used only when it is a string; other or null details are ignored, but
            // the update still counts as handled.
            if (args.Reason == UpdateReasonUpdateViewData)
            {
                if (args.Details != null && args.Details is String)
                {
                    UpdateViewData(args.Details.ToString());
                }
                return true;
            }

            if (args.Reason == UpdateReasonLoadLayout)
            {
                // The current view id is read before GetLayoutFromDtm so RestoreView can
                // reactivate the same view afterwards, or the first root element if that view is
                // gone.
                string currentViewId = ViewModel.ApplicationArea.CurrentViewId;
                GetLayoutFromDtm();
                RestoreView(currentViewId);
                return true;
            }
            // Reason 111 rereads the whole data set into the views, then marks each input
            // parameter view and each output parameter view for refresh.
            if(args.Reason == 111)
            {
                UpdateUi(new UpdateUiArgs(UpdateReasonUpdateViewData, GetItemFromDtm<string>(ItemkeyDataSet)));

                foreach (var view in ViewModel.ApplicationArea.ApplicationViews)
                {
                    
                    if(view is PR3114ParameterInputViewModel)
                    {
                       (view as PR3114ParameterInputViewModel).SomeAttribute = "update";
                    }
                    else if(view is PR3114ParameterOutputViewModel)
                    {
                        (view as PR3114ParameterOutputViewModel).Update = PR3114ObserveViewModel.UpdateReason.UpdateAll;
                    }
                }
            }
            // The observe reason only forces the observe view to refresh.
            if(args.Reason == UpdateReasonUpdateParameterObserve)
            {
                forceUpdateObserveView();
            }
            
            return false;
        }

        /// <summary>
        /// Assigning Done before UpdateAll means Update receives a changed value, even when it
        /// already held UpdateAll.
        /// </summary>
        private void forceUpdateObserveView()
        {
            foreach (var view in ViewModel.ApplicationArea.ApplicationViews)
            {
                if (view is PR3114ObserveViewModel)
                {
                    (view as PR3114ObserveViewModel).Update = PR3114ObserveViewModel.UpdateReason.Done;
                    (view as PR3114ObserveViewModel).Update = PR3114ObserveViewModel.UpdateReason.UpdateAll ;
                }
            }
        }

        /// <summary>
        /// Applies the same availability to every control carrying one of four fixed identification
        /// tags.
        /// </summary>
        public void SetIdentificationControlsAvailable(bool available)
        {
            SetControlAvailable("TAG_ChannelTag.Online", available);
            SetControlAvailable("TAG_SerialNumber", available);
            SetControlAvailable("TAG_VerificationDate", available);
            SetControlAvailable("TAG_CalibSwVersion", available);
        }

        /// <summary>
        /// Controls found by tag that are not ParameterControlViewModel are skipped.
        /// </summary>
        private void SetControlAvailable(string tag, bool available)
        {
            var controls = ViewModel.ApplicationArea.FindControlsByTag(tag);
            foreach (var item in controls)
            {
                if (item is ParameterControlViewModel)
                {
                    (item as ParameterControlViewModel).Available = available;
                }
            }
        }

        /// <summary>
        /// Will activate the navigation element with the given viewId.
        /// If no element with viewId was found, then the first element in
        /// device tree will be activated
        /// </summary>
        /// <param name="currentViewId">view id of element who should be activated</param>
        private void RestoreView(string currentViewId)
        {
            // Only the first match is activated. If nothing matches and there are no root
            // elements, no view is activated.
            NavigationElementViewModel[] foundElements = ViewModel.Navigation.FindElementsByViewId(currentViewId);
            if (foundElements.Length > 0)
            {
                foundElements[0].Activate();
            }
            else
            {
                if (ViewModel.Navigation.RootElements.Count > 0)
                {
                    NavigationElementViewModel item = ViewModel.Navigation.RootElements[0];
                    if (item != null)
                    {
                        item.Activate();
                    }
                }
            }
        }

        /// <summary>
        /// The apply button is off for views 1, 15, 16 and 18. On other views it is on only when
        /// the element's state is ValueIsChangedByUser.
        /// </summary>
        protected override void OnNavigationElementActivated(NavigationElementActivatedEventArgs e)
        {
            string _viewId = e.NavigationElement.ApplicationViewId;
            if(_viewId == ViewIdInformation || _viewId == ViewIdObserve || _viewId == ViewIdDiagnosis || _viewId == ViewIdFactorySettings)
            {
                enableApplyButton(false);
            }
            else
            {
                enableApplyButton(e.NavigationElement.State == ParameterState.ValueIsChangedByUser);
            }

            // Entering factory settings reads the function call text from the DTM and invokes it
            // under this UI's invoke id, pausing the timer during the call.
            if (_viewId == ViewIdFactorySettings)
            {
                // Any exception is logged as a warning and the method continues. This includes the
                // failure from calling GetItem on a null client when the DTM is not
                // IDTMBaseServices.
                IDTMBaseServices parmMgmntClient = Dtm as IDTMBaseServices;
                try
                {
                    bool onlineTimerWasActive = false;
                    if (mOnlineTimer.Enabled)
                    {
                        mOnlineTimer.Enabled = false;
                        onlineTimerWasActive= true;
                    }
                    
                    var functionCall = parmMgmntClient.GetItem(ItemKeyFactorySettingsFunctionCall);
                    Dtm.InvokeFunctionRequest(InvokeId, functionCall.ToString());
                    if (onlineTimerWasActive)
                    {
                        mOnlineTimer.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    if (ViewModel != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.InvokeFunctionRequest", ex.ToString());
                    }
                }
            }

            // Polling runs only on the observe and diagnosis views. On every other view, including
            // factory settings, the timer ends disabled whatever was restored above, and the
            // communication indicator follows it.
            bool onlineTimerActivated = false;

            if (_viewId == ViewIdObserve || _viewId == ViewIdDiagnosis)
            {
                onlineTimerActivated = true;
            }

            // Entering the observe view forces a refresh right away.
            if (_viewId == ViewIdObserve)
                forceUpdateObserveView();

            mOnlineTimer.Enabled = onlineTimerActivated;
            ViewModel.StatusArea.CommunicationInProgress = onlineTimerActivated;
        }

        /// <summary>
        /// OnlineTimer refreshes the data at regular intervals
        /// </summary>
        private void OnlineTimer_Tick(object sender, EventArgs e)
        {
            // Polling does nothing unless the connection is Online. Then it writes item 301 for
            // the observe view or 300 for the diagnosis view, with that view's id as the value,
            // and nothing for other views.
            if (ViewModel.StatusArea.ConnectionState == ConnectionState.Online)
            {
                ApplicationViewBaseViewModel viewModel = ViewModel.ApplicationArea.FindCurrentView();
                if (viewModel.ApplicationViewId == ViewIdObserve)
                {
                    SetItemToDtm("301", ViewIdObserve);
                }
                else if (viewModel.ApplicationViewId == ViewIdDiagnosis)
                {
                    SetItemToDtm("300", ViewIdDiagnosis);
                }
            }
        }

        
        /// <summary>
        /// Releases the timer wiring and suppresses finalization. The finalizer calls
        /// Dispose(false), which releases nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        ~MyDtmController()
        {
            Dispose(disposing: false);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Stops the timer and detaches OnlineTimer_Tick, so no further polling item reaches
            // the DTM after disposal.
            if (disposing)
            {
                // free managed resources
                mOnlineTimer.Stop();
                mOnlineTimer.Enabled = false;
                mOnlineTimer.Tick -= OnlineTimer_Tick;
            }
        }
    }
}
