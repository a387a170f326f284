/*
 * Builds the parameter page's control view models from a screen definition and keeps the page in
 * step with response messages from the DTM. CreateControlData walks the screen's parameter ids in
 * order, picks a control kind from each parameter's type, and then builds the Parameters tree
 * through the screen-to-view-model mapping. When the page control loads, control data is refreshed
 * from the data source fixed at construction. ProcessMessage dispatches responses by type. An
 * error response, or an exception while handling a response, sets the owning UI view model into
 * error state. Any other response clears that error state, and the first control data response
 * ends the Initializing phase.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Cynorix.Dtm;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// Implementation of the base page view model that is derived for each instance of the DTM.
    /// </summary>
    public class ParameterisationPageVm : PageViewModel
    {
        /// <summary>
        /// The list parameter definitions which is bound to the controls.
        /// </summary>
        private readonly IEnumerable<ParameterDefinition> _parameterModel;
        /// <summary>
        /// Supplies the ordered parameter ids used for the controls and the top-level children used
        /// for the Parameters tree.
        /// </summary>
        private readonly ScreenDefinition _screenDefinition;
        /// <summary>
        /// Chooses what PageControlLoaded refreshes from. When it is Online, the owning view model
        /// must be an OnlineParameterUiViewModel, because error handling casts to that type to
        /// enter or leave error mode.
        /// </summary>
        private readonly DataSource _dataSource;
        private readonly DataTemplateSelector _templateSelector;
        private readonly IScreenModelToViewModelMapping _screenModelToViewModelMapping;
        /// <summary>
        /// Backing field for Initializing. It is true from construction until the first
        /// GetControlDataResponse arrives.
        /// </summary>
        private bool _bInitializing;
        private bool _isInEditMode;
        private readonly DataTemplateSelector _readOnlytemplateSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterisationPageVm"/> class.
        /// </summary>
        /// <param name="parameterModel">The parameter model.</param>
        /// <param name="screenDefinition">The screen definition.</param>
        /// <param name="dataSource">The data source.</param>
        /// <param name="templateSelector">The template selector.</param>
        /// <param name="screenModelToViewModelMapping"></param>
        /// <param name="readOnlyDataTemplateSelector"></param>
        public ParameterisationPageVm(
            IEnumerable<ParameterDefinition> parameterModel,
            ScreenDefinition screenDefinition,
            DataSource dataSource,
            DataTemplateSelector templateSelector,
            IScreenModelToViewModelMapping screenModelToViewModelMapping, DataTemplateSelector readOnlyDataTemplateSelector)
        {
            _parameterModel = parameterModel;
            _screenDefinition = screenDefinition;
            _dataSource = dataSource;
            _templateSelector = templateSelector;
            _screenModelToViewModelMapping = screenModelToViewModelMapping;
            // Both flags are set through their properties rather than their fields, so change
            // notifications are raised even during construction.
            this.IsInEditMode = false;
            this.Initializing = true;
            _readOnlytemplateSelector = readOnlyDataTemplateSelector;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is in edit mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is in edit mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                _isInEditMode = value;
                // The setter does not compare old and new values, so every assignment raises a
                // change notification.
                InvokePropertyChanged("IsInEditMode");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is initializing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is initializing; otherwise, <c>false</c>.
        /// </value>
        public bool Initializing
        {
            get
            {
                return _bInitializing;
            }
            set
            {
                _bInitializing = value;
                // Raises a notification on every assignment; ProcessMessage checks the flag first
                // so it is cleared only once.
                InvokePropertyChanged("Initializing");
            }
        }
        
        /// <summary>
        /// Gets the parent parameter collection.
        /// </summary>
        public ObservableCollection<object> Parameters { get; private set; }

        /// <summary>
        /// Gets the read only template selector.
        /// </summary>
        /// <value>
        /// The read only template selector.
        /// </value>
        public DataTemplateSelector ReadOnlyDataTemplateSelector
        {
            get { return _readOnlytemplateSelector; }
        }

        /// <summary>
        /// Gets the template selector.
        /// </summary>
        /// <value>
        /// The template selector.
        /// </value>
        public DataTemplateSelector TemplateSelector
        {
            get
            {
                return _templateSelector;
            }
        }

        /// <summary>
        /// Called, when the page with its control has been loaded.
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Runs after the base load handling and refreshes from the data source given at
            // construction, not from any per-call choice.
            this.RefreshControlData(_dataSource);
        }

        /// <summary>
        /// Creates the control data.
        /// </summary>
        protected override void CreateControlData()
        {
            // Controls are added to ControlData in the order the screen definition returns ids;
            // null ids are skipped.
            foreach (var parameterId in _screenDefinition.GetContainedParameterIds())
            {
                if (parameterId == null)
                {
                    continue;
                }
                // First throws InvalidOperationException when no definition has this id, so every
                // non-null id on the screen must exist in the parameter model.
                var parameterDefinition = _parameterModel.First(definition => definition.Id == parameterId);
                var controlViewModel = CreateControlViewModel(parameterDefinition);
                ControlData.Add(controlViewModel);
            }

            // Runs after ControlData is filled, because the tree receives GetControlById to
            // resolve ids to the controls created above. Parameters is an auto-property, so
            // replacing it raises no change notification.
            Parameters = CreateViewModelTree();
        }

        /// <summary>
        /// Creates the text box control view model.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        protected virtual ControlViewModel CreateTextBoxControlViewModel(string id, TextBoxType type)
        {
            // Hook for derived pages: every integer, floating-point, string, date/time, byte and
            // binary parameter type creates its control through this method, so an override
            // changes all of them.
            return new TextBoxControlViewModel(id, type);
        }

        /// <summary>
        /// Processes the message asynchronously.
        /// </summary>
        /// <param name="dtmResponseMessage">The DTM response message.</param>
        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            // A null message is ignored without touching the error state or the Initializing flag.
            if (dtmResponseMessage == null)
            {
                return;
            }
            try
            {
                if (dtmResponseMessage is ErrorResponse)
                {
                    var error = dtmResponseMessage as ErrorResponse;
                        // The error response's description only chooses between two fixed user
                        // messages in ProcessErrorMessage; the raw text is not shown.
                        this.ProcessErrorMessage(error.ErrorDescription);
                }
                else
                {
                    // Exit from Error state if we get any other message other than Error
                    if (((UiFunctionViewModelBase)this.DtmUiViewModel).IsInErrorState)
                    {
                        // With IsInError false, UpdateErrorState skips HandleErrorData and only
                        // clears the flag, so the error control keeps its last content.
                        ErrorData errorData = new ErrorData();
                        errorData.IsInError = false;
                        ((UiFunctionViewModelBase)this.DtmUiViewModel).UpdateErrorState(errorData);

                        // Online pages also leave the online view model's error mode; offline
                        // pages only clear the flag.
                        if (_dataSource == DataSource.Online)
                        {
                            var uiViewModel = (Telsarel.Dtm.Common.Gui.UiFunctions.OnlineParameterUi.OnlineParameterUiViewModel)(this.DtmUiViewModel);
                            uiViewModel.ExitErrorMode();
                        }
                    }

                    // Control data is applied before Initializing is cleared, so observers of
                    // Initializing see the data already in place.
                    if (dtmResponseMessage is GetControlDataResponse)
                    {
                        var message = (GetControlDataResponse)dtmResponseMessage;
                        this.HandleGetControlDataResponse(message);
                        if (this.Initializing)
                        {
                            this.Initializing = false;
                        }
                    }
                    else if (dtmResponseMessage is GetSummaryStateResponse)
                    {
                        // Summary state responses answer the request sent from CustomInitialize.
                        var message = (GetSummaryStateResponse)dtmResponseMessage;
                        this.HandleGetSummaryStateResponse(message);
                    }
                    else if (dtmResponseMessage is ApplyChangesResponse)
                    {
                        // Response types not matched here are ignored, apart from the error state
                        // being cleared above.
                        var message = (ApplyChangesResponse)dtmResponseMessage;
                        this.HandleApplyChangesResponse(message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while handling a response is logged and then passed through the
                // same error classification as an ErrorResponse, using the exception's message.
                this.LogException("ProcessMessageException", ex);
                this.ProcessErrorMessage(ex.Message);
            }
        }
        /// <summary>
        /// Processes the error message.
        /// </summary>
        /// <param name="errorDescription"></param>
        public virtual void ProcessErrorMessage(string errorDescription)
        {
            // Every error raised here has IsInError set and the heading "Error"; only the icon and
            // the message vary.
            ErrorData errorData = new ErrorData
            {
                IsInError = true,
                ErrorHeading = "Error"
            };

            // Contains is a case-sensitive ordinal match, and a null description throws. For
            // example, "Not all parameters valid for store" selects the device-failure icon and
            // the invalid-parameters message. Any other text, such as "timeout", selects the
            // disturbed-connection icon and message.
            if (errorDescription.Contains("Not all parameters valid"))
            {
                // Pack URI that loads the icon as a resource from the named assembly, not from a
                // file path.
                errorData.ErrorImagePath =
                    new Uri(
                        "pack://application:,,,/Telsarel.Dtm.Common.TorteVo;component/Resources/Images/FdtIcons/device failure.ico");
                errorData.ErrorDescription = UserMessages.InvalidParameters_StoreOfflineData;
            }
            else
            {
                errorData.ErrorImagePath =
                    new Uri(
                        "pack://application:,,,/Telsarel.Dtm.Common.TorteVo;component/Resources/Images/FdtIcons/DisconnectedDisturbed.ico");
                errorData.ErrorDescription = UserMessages.OnlineUI_ConnectionDisturbed_Message;
            }

            ((UiFunctionViewModelBase)this.DtmUiViewModel).UpdateErrorState(errorData);
            // Logs the user-facing message chosen above, not the original description.
            this.DtmUiViewModel.UserInterfaceFunctionComponent.Logger.LogInfo(this.GetType().Name, errorData.ErrorDescription);
            
            // Error mode is entered only after the error state and error content have been
            // updated.
            if (_dataSource == DataSource.Online)
            {
                ((Telsarel.Dtm.Common.Gui.UiFunctions.OnlineParameterUi.OnlineParameterUiViewModel)DtmUiViewModel).EnterErrorMode();
            }
        }
        /// <summary>
        /// Customs the initialization.
        /// </summary>
        protected override void CustomInitialize()
        {
            // Requests the page summary state; the reply is handled as a GetSummaryStateResponse
            // in ProcessMessage.
            this.RefreshPageSummaryState();
        }

        private ControlViewModel CreateControlViewModel(ParameterDefinition parameterDefinition)
        {
            switch (parameterDefinition.ParameterType)
            {
                case ParameterType.Enumeration:
                    // The cast assumes every Enumeration parameter definition is an
                    // EnumParameterDefinition; any other type throws InvalidCastException.
                    var enumParameterDef = (EnumParameterDefinition)parameterDefinition;
                    // Definitions that contain groups get the grouped combo box; all others get a
                    // plain combo box.
                    if (!enumParameterDef.ContainsGroups)
                    {
                        return new ComboBoxControlViewModel(parameterDefinition.Id);
                    }
                    else
                    {
                        return new GroupedComboBoxControlViewModel(parameterDefinition.Id);
                    }

                case ParameterType.Bool:
                    // Bool is the only type, besides Enumeration, that does not use a text box.
                    return new CheckBoxControlViewModel(parameterDefinition.Id);

                case ParameterType.Int:
                    // These cases differ only in the TextBoxType passed, which sets the kind of
                    // value the text box holds.
                    return this.CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Integer);

                case ParameterType.UInt:
                    return this.CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.UInt32);

                case ParameterType.ULong:
                    return this.CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.UInt64);

                case ParameterType.Long:
                    return this.CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Long);

                case ParameterType.String:
                    return this.CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Text);

                case ParameterType.DateTime:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.DateTime);

                case ParameterType.TimeSpan:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.TimeSpan);

                case ParameterType.Byte:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Byte);

                case ParameterType.BinaryBitArray:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.BitArray);

                case ParameterType.BinaryByteArray:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.ByteArray);

                case ParameterType.Float:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Float);

                case ParameterType.Double:
                    return CreateTextBoxControlViewModel(parameterDefinition.Id, TextBoxType.Double);

                default:
                    // Unhandled parameter types throw, which propagates out of CreateControlData
                    // and stops building the page.
                    throw new ArgumentOutOfRangeException("parameterDefinition", "The specified Parameter Type is not implemented.");
            }
        }

        private ObservableCollection<object> CreateViewModelTree()
        {
            // Maps each top-level screen item to a view model using the UI component, the control
            // lookup, the editable template selector and the mapping itself. ToList materializes
            // the items once before they are wrapped in the observable collection.
            return new ObservableCollection<object>(_screenDefinition.Children
                .Select(item => _screenModelToViewModelMapping.ScreenItemToViewModel(DtmUiViewModel.UserInterfaceFunctionComponent, item, this.GetControlById<ControlViewModel>, TemplateSelector, _screenModelToViewModelMapping, 1))
                .ToList());
        }
    }
}
