using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using Fdt;
using Cynorix.Dtm;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// View Model of the base view with functions which is derived for each instance of the Dtm.
    /// </summary>
    public abstract class UiFunctionViewModelBase : DtmUiViewModel
    {
        /// <summary>
        /// The identification area which is displayed at the top of the UI.
        /// </summary>
        private readonly IdentificationAreaVm _identificationAreaVm = new IdentificationAreaVm();

        /// <summary>
        /// The error control view model.
        /// </summary>
        private readonly ErrorControlVm _errorControlVm = new ErrorControlVm();

        /// <summary>
        /// Backing field for IsInErrorState; it only changes through UpdateErrorState, which raises
        /// the change notification.
        /// </summary>
        private bool _uiErrorState;
        /// <summary>
        /// The flag processing whether we have got the request to go offline.
        /// </summary>
        protected bool _processingGoOfflineEvent;

        protected UiFunctionViewModelBase(OperationMode operationMode) : base(operationMode)
        {
            _processingGoOfflineEvent = false;

            // Initialize the Application object, so that the Theme is applied to the UI Elements.
            var packUriScheme = PackUriHelper.UriSchemePack;
            // Reading Application.Current here is kept for its side effect of getting the
            // application object in place before any view exists, so the theme resources resolve
            // for the UI elements; neither local is used afterwards.
            var application = Application.Current;
        }

        /// <summary>
        /// Gets the identification area view model.
        /// </summary>
        public IIdentificationAreaVm IdentificationAreaVm
        {
            get { return _identificationAreaVm; }
        }

        /// <summary>
        /// Creates the resource translators for the UI.
        /// </summary>
        protected override void CreateResourceTranslators()
        {
            base.AddResourceTranslator(new DummyResourceTranslator());
        }

        /// <summary>
        /// Custom initialization after the <see cref="DtmUiViewModel.UserInterfaceFunctionComponent"/> has been set.
        /// </summary>
        protected override void CustomInitialize()
        {
            base.CustomInitialize();
            // Needs UserInterfaceFunctionComponent, so it cannot move into the constructor; the
            // component is only set before CustomInitialize runs.
            _identificationAreaVm.ShowIdentificationArea = this.UserInterfaceFunctionComponent.Function.ShowIdentificationArea;
        }

        /// <summary>
        /// Handles the dtm specific events.
        /// </summary>
        /// <param name="eventmessages">The event messages.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Using design of dtmManager.")]
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            // Base handling runs first so generic event processing has completed before the
            // identification area and the page are refreshed.
            base.HandleDtmSpecificEvent(eventmessages);

            // handle offline data update as near as possible to generic part            
            if (eventmessages.Any(message => message is OfflineDataUpdateMessage))
            {
                // Offline data updates take priority: if a batch holds both offline and online
                // change messages, only the offline refresh happens and the go-offline flag is not
                // checked.
                this.RefreshIdentificationData();
                // Assumes a node is selected and has a page view model; an event that arrives
                // before any page is selected would fail here.
                this.PageSelector.SelectedNode.PageViewModel.RefreshControlData(DataSource.Offline);
                return;
            }

            if (eventmessages.Any(message => message is OnlineParametersChangedEventData))
            {
                this.RefreshIdentificationData();
                // Returns early, so a batch that also holds DtmGoOfflineEventData does not set
                // _processingGoOfflineEvent.
                this.PageSelector.SelectedNode.PageViewModel.RefreshControlData(DataSource.Online);
                return;
            }

            if (eventmessages.Any(message => message is DtmGoOfflineEventData))
            {
                // The flag is only ever set here and never reset in this class; derived classes
                // read it to tell that the go-offline request is in progress.
                _processingGoOfflineEvent = true;
            }
        }

        /// <summary>
        /// Handles the initialize DTM UI response event.
        /// </summary>
        /// <param name="initializeDtmUiResponse">The initialize DTM UI response.</param>
        protected override void HandleInitializeDtmUiResponse(InitializeDtmUiResponse initializeDtmUiResponse)
        {
            // Direct cast, so any response that is not an ExtendedInitializeDtmUiResponse throws
            // InvalidCastException instead of being ignored.
            var message = (ExtendedInitializeDtmUiResponse)initializeDtmUiResponse;
            _identificationAreaVm.UpdateData(message.IdentificationData);
        }

        /// <summary>
        /// Refresh the identification data.
        /// </summary>
        private void RefreshIdentificationData()
        {
            // Reuses the initialize request to pull fresh identification data; the answer comes
            // back through HandleInitializeDtmUiResponse, which updates the identification area.
            this.SendRequestMessages(new FdtList<DtmRequestMessage>(new InitializeDtmUiRequest(InvokeId)
            {
                CultureName = CultureInfo.CurrentCulture.Name,
                OperationMode = this.OperationMode
            }));
        }

        /// <summary>
        /// Gets a value indicating whether this instance is in error state.
        /// </summary>
        /// <value><c>true</c> if this instance is in error state; otherwise, <c>false</c>.</value>
        public bool IsInErrorState
        {
            get { return _uiErrorState; }
        }
       
        /// <summary>
        /// Gets and sets the Screen Error state.
        /// </summary>
        /// <param name="errorData">The error data.</param>
        public void UpdateErrorState(ErrorData errorData)
        {
            // Check if we need to update Error Message content.
            if (errorData.IsInError)
            {
                // The error content is refreshed on every error report, even when already in
                // error, so a later error replaces the text shown.
                HandleErrorData(errorData);
            }

            // This needs to be executed after Handle ErrorData
            if (_uiErrorState == errorData.IsInError)
            {
                // Skips SetProperty when the state is unchanged, so observers are only notified on
                // an actual transition between normal and error mode.
                return;
            }

            // Notify the observers that the IsInErrorState has changed.
            base.SetProperty(ref _uiErrorState, errorData.IsInError, "IsInErrorState");
            
        }

        /// <summary>
        /// Gets the ErrorControlVm.
        /// </summary>
        public ErrorControlVm ErrorControlVm
        {
            get { return _errorControlVm; }
        }

        /// <summary>
        /// Updates the error control with the error data.
        /// </summary>
        /// <param name="errorData">The error data.</param>
        public void HandleErrorData(ErrorData errorData)
        {
            // Only the error control content changes here; IsInErrorState is left alone, so
            // calling this directly does not switch the UI into error mode.
            _errorControlVm.UpdateData(errorData);
        }
    }
}
