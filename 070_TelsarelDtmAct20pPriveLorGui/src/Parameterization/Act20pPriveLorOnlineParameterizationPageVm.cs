/*
 * Drives the online parameterization page. It builds collection view models for array and float
 * parameters, subscribes to cyclic device updates once the page control has loaded, and pushes
 * each update into controls the user has not edited. Changes to the SensorType and
 * ThreeWireSensing controls are mirrored into SelectedInputValue and ThreeWireSensingValue for
 * binding. Initializing starts true and is cleared by cyclic data updates, while error-condition
 * events become an error panel on the parameterize function view model.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Telsarel.Dtm.Act20pPriveLor.Gui.ViewModel;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.Controls;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.Controls;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;
using ParameterDefinition = Telsarel.Dtm.Common.BusinessLogic.Model.ParameterDefinition;
using Telsarel.Dtm.Common.BusinessLogic.Model;

using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.PresentationModel;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    class Act20pPriveLorOnlineParameterizationPageVm : ParameterizationPageVm
    {
        #region Constructor

        /// <summary>
        /// Bindable copies of the SensorType selection and the ThreeWireSensing check state,
        /// refreshed by SensorTypeControlViewModelPropertyChanged; they stay 0 and false until one
        /// of those controls raises PropertyChanged.
        /// </summary>
        private int _selectedInputValue = 0;
        private bool _threewireSensingValue = false;
        private bool _bInitializing = false;
        public Act20pPriveLorOnlineParameterizationPageVm(IEnumerable<ParameterDefinition> parameterModel, ScreenDefinition screenDefinition, SydaRio.DtmManager.ParameterExposure.DataSource dataSource, DataTemplateSelector templateSelector, IScreenModelToViewModelMapping screenModelToViewModelMapping, DataTemplateSelector readOnlyDataTemplateSelector)
            : base(parameterModel, screenDefinition, dataSource, templateSelector, screenModelToViewModelMapping, readOnlyDataTemplateSelector)
        {
            // Stays true until HandleDtmSpecificEvent receives a GetControlDataUpdateEventMessage,
            // so bindings can tell whether any device data has arrived yet.
            Initializing = true;
        }

        #endregion Constructor

        #region Methods

        public override void PageControlLoaded()
        {
            // Cyclic updates are requested after the base class has handled the load, so each load
            // of the page control sends one registration request.
            base.PageControlLoaded();
            RegisterForCyclicUpdates();
        }

        private void RegisterForCyclicUpdates()
        {
            // The inner request always names the Online data source, whatever data source the
            // constructor received, and lists every control data id of the page. It takes its own
            // invoke id, separate from the one on the wrapping registration message.
            GetControlDataRequest request = new GetControlDataRequest(base.GetInvokeId()) { PageId = base.PageId, DataSource = SydaRio.DtmManager.ParameterExposure.DataSource.Online, ParameterIds = base.GetControlDataIds() };
            Telsarel.Dtm.Common.BusinessLogic.Messages.RegisterCyclicUpdateRequestMessage registerCyclicRequest = new Telsarel.Dtm.Common.BusinessLogic.Messages.RegisterCyclicUpdateRequestMessage(base.GetInvokeId(), request);
            this.SendRequestMessages(new Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage> { registerCyclicRequest });
        }

        public int SelectedInputValue
        {
            get
            {
                return this._selectedInputValue;
            }
            set
            {
                // These setters raise PropertyChanged every time, even when the value is
                // unchanged.
                this._selectedInputValue = value;
                base.InvokePropertyChanged("SelectedInputValue");
            }
        }

        public bool ThreeWireSensingValue
        {
            get
            {
                return this._threewireSensingValue;
            }
            set
            {
                this._threewireSensingValue = value;
                base.InvokePropertyChanged("ThreeWireSensingValue");
            }
        }
        public bool Initializing
        {
            get
            {
                return _bInitializing;
            }
            set
            {
                _bInitializing = value;
                InvokePropertyChanged("Initializing");
            }
        }

        protected override void CustomInitialize()
        {
            base.CustomInitialize();
            AttachEventHandler();
        }

        protected override ControlViewModel CreateControlViewModel(ParameterDefinition parameterDefinition)
        {
            // UShortArray parameters and plain Float parameters both become
            // CollectionControlViewModel and differ only in element type; every other parameter
            // type falls back to the base factory.
            if (parameterDefinition.ParameterType == ParameterType.UShortArray)
            {
                return new CollectionControlViewModel(parameterDefinition.Id, Act20pPriveLor.Gui.ViewModel.CollectionType.UShort);
            }
            else if (parameterDefinition.ParameterType == ParameterType.Float)
            {
                return new CollectionControlViewModel(parameterDefinition.Id, Act20pPriveLor.Gui.ViewModel.CollectionType.Float);
            }
            return base.CreateControlViewModel(parameterDefinition);
        }
        /// <summary>
        /// Handles PropertyChanged from both the SensorType combo box and the ThreeWireSensing
        /// check box, whichever property changed, and re-reads both controls each time.
        /// </summary>
        void SensorTypeControlViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // First throws if no "ThreeWireSensing" control exists.
            CheckBoxControlViewModel threeWireSensingViewModel = this.ControlData.First(def => def.Id == "ThreeWireSensing") as CheckBoxControlViewModel;
            ThreeWireSensingValue = threeWireSensingViewModel.Value;
            ComboBoxControlViewModel combobox = this.ControlData.First(def => def.Id == "SensorType") as ComboBoxControlViewModel;
            // A null selection does not keep the previous SelectedInputValue; the value is reset
            // to 0x31.
            if (combobox.SelectedValue != null)
            {
                SelectedInputValue = combobox.SelectedValue.Value;
            }
            else
            {
                SelectedInputValue = 0x31;
            }
        }
        /// <summary>
        /// Looks both controls up by id, so ControlData must hold SensorType and ThreeWireSensing
        /// when CustomInitialize runs, or First throws.
        /// </summary>
        private void AttachEventHandler()
        {
            ComboBoxControlViewModel sensortypevalue = this.ControlData.First(def => def.Id == "SensorType") as ComboBoxControlViewModel;
            CheckBoxControlViewModel threewiresensingvalue = this.ControlData.First(def => def.Id == "ThreeWireSensing") as CheckBoxControlViewModel;
            sensortypevalue.PropertyChanged += SensorTypeControlViewModelPropertyChanged;
            threewiresensingvalue.PropertyChanged += SensorTypeControlViewModelPropertyChanged;
        }

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<Cynorix.Dtm.DtmEventMessage> eventmessages)
        {
            // Only update and error-condition messages are acted on; any other event type in the
            // list is ignored.
            foreach (Cynorix.Dtm.DtmEventMessage eventitem in eventmessages)
            {
                if (eventitem is Telsarel.Dtm.Common.BusinessLogic.Messages.GetControlDataUpdateEventMessage)
                {
                    Telsarel.Dtm.Common.BusinessLogic.Messages.GetControlDataUpdateEventMessage updateMessage = (Telsarel.Dtm.Common.BusinessLogic.Messages.GetControlDataUpdateEventMessage)eventitem;
                    UpdatePeriodicControlData(updateMessage.ParameterInfos);
                    // Cleared after every update, not only the first; nothing in this class sets
                    // it back to true.
                    Initializing = false;

                }
                else if (eventitem is Telsarel.Dtm.Common.BusinessLogic.Messages.ErrorConditionEventMessage)
                {
                    Telsarel.Dtm.Common.BusinessLogic.Messages.ErrorConditionEventMessage errorMessage = (ErrorConditionEventMessage)eventitem;
                    UpdateErrorData(errorMessage);
                }

            }
        }

        /// <summary>
        /// Applies a cyclic update keyed by control id. Ids with no matching control are skipped,
        /// and Synchronized or Initial controls take the new value.
        /// </summary>
        public virtual void UpdatePeriodicControlData(Dictionary<string, ParameterUiInfo> parameterUiInfos)
        {
            try
            {
                foreach (KeyValuePair<string, ParameterUiInfo> parameterInfo in parameterUiInfos)
                {
                    ControlViewModel controlViewModel = ControlData.FirstOrDefault(it => it.Id == parameterInfo.Key);
                    if (controlViewModel != null)
                    {
                        // The cast requires every matched control to be a
                        // ParameterControlViewModel. An InvalidCastException, like any other
                        // exception, ends the loop, skips the summary refresh and is only logged.
                        switch (((ParameterControlViewModel)controlViewModel).SyncState)
                        {
                            case ControlSyncState.Synchronized:
                            case ControlSyncState.Initial:
                                controlViewModel.Update(parameterInfo.Value);
                                break;
                            // Edited controls are left alone so a periodic device value does
                            // not overwrite the control's current value.
                            case ControlSyncState.Edited:
                                break;
                        }
                    }
                }
                // Runs once after all entries, so the summary reflects the whole batch rather than
                // each control.
                RefreshParameterSummaryState();
            }
            catch (Exception ex)
            {
                LogException("Update Control Data", ex);
            }

        }

        /// <summary>
        /// When not in error, only IsInError=false is set and heading, image and description stay
        /// unset. The result always goes to UpdateErrorState, so a non-error message reaches it
        /// too.
        /// </summary>
        private void UpdateErrorData(ErrorConditionEventMessage msg)
        {
            Telsarel.Dtm.Common.ErrorData errorPageData = new Telsarel.Dtm.Common.ErrorData();
            errorPageData.IsInError = msg.IsInErrorState;
            if (msg.IsInErrorState)
            {
                errorPageData.ErrorHeading = "Error";
                // This is a case-sensitive substring match. "Invalid" selects the device-failure
                // icon and invalid-parameters text; anything else, such as lower-case "invalid",
                // is reported as a disturbed connection.
                if (msg.ErrorDescription.Contains("Invalid"))
                {
                    errorPageData.ErrorImagePath = new Uri(@"pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/device failure.ico");
                    errorPageData.ErrorDescription = Telsarel.Dtm.Common.Resources.UserMessages.InvalidParameters_StoreOfflineData;
                }
                else
                {
                    errorPageData.ErrorImagePath = new Uri(@"pack://application:,,,/Telsarel.Dtm.Common.PriveLor;component/Resources/Images/FdtIcons/DisconnectedDisturbed.ico");
                    errorPageData.ErrorDescription = Telsarel.Dtm.Common.Resources.UserMessages.OnlineUI_ConnectionDisturbed_Message;
                }
            }

            ((ParameterizeFunctionViewModel)base.DtmUiViewModel).UpdateErrorState(errorPageData);
        }
        #endregion Methods

    }
}
