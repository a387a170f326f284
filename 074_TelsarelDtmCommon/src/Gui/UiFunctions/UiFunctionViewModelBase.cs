using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Gui.Controls;
using IdentificationData = Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IdentificationData;

#pragma warning disable 1591
namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// Base for user interface view models; keeps identification and error display current and
    /// refreshes data on device events.
    /// </summary>
    public abstract class UiFunctionViewModelBase : DtmUiViewModel
    {
        private readonly DataSource _dataSource;
        private IDtmOperationController _dtmOperationController;

        protected bool ProcessingGoOfflineEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Both view models are created once and only updated afterwards, so bindings to them stay
        /// valid.
        /// </summary>
        private readonly ErrorControlVm _errorControlVm = new ErrorControlVm();
        private readonly IdentificationAreaVm _identificationAreaVm = new IdentificationAreaVm();

        protected UiFunctionViewModelBase(SydaRio.DtmManager.Gui.OperationMode operationMode, DataSource dataSource)
            : base(operationMode)
        {
            _dataSource = dataSource;
            ProcessingGoOfflineEvent = false;
        }

        /// <summary>Gets the identification area view model.</summary>
        public IIdentificationAreaVm IdentificationAreaVm
        {
            get
            {
                return _identificationAreaVm;
            }
        }

        /// <summary>Gets the error control view model.</summary>
        public ErrorControlVm ErrorControlVm
        {
            get
            {
                return _errorControlVm;
            }
        }

        public void HandleErrorData(ErrorData errorData)
        {
            _errorControlVm.UpdateData(errorData);
        }

        private bool _uiErrorState;

        public bool IsInErrorState
        {
            get { return _uiErrorState; }
        }

        public void UpdateErrorState(ErrorData errorData)
        {
            // Error details are passed on for every error event, even when the error state does
            // not change.
            if (errorData.IsInError)
            {
                HandleErrorData(errorData);
            }
            
            // The property is raised only when the error flag actually changes.
            if (_uiErrorState == errorData.IsInError)
            {
                return;
            }

            SetProperty(ref _uiErrorState, errorData.IsInError, nameof(IsInErrorState));
        }

        public void HandleIdentificationData(IdentificationData identificationData)
        {
            _identificationAreaVm.UpdateData(identificationData);
        }

        protected override void CreateResourceTranslators()
        {
            AddResourceTranslator(new DummyResourceTranslator());
        }

        protected override void HandleInitializeDtmUiResponse(InitializeDtmUiResponse initializeDtmUiResponse)
        {
            // The response must be an ExtendedInitializeDtmUiResponse, otherwise this cast throws.
            var response = (ExtendedInitializeDtmUiResponse)initializeDtmUiResponse;

            _identificationAreaVm.UpdateData(response.IdentificationData);
        }


        /// <summary>
        /// System GUI wins over everything; otherwise a device locked by another DTM is read from
        /// cache instead of online.
        /// </summary>
        private Cynorix.Dtm.Ui.DataSource GetCurrentDataSource()
        {
            if (_dataSource == SydaRio.DtmManager.ParameterExposure.DataSource.SystemGui)
            {
                return  Cynorix.Dtm.Ui.DataSource.SystemGui;
            }

            if (!IsDevciceLockedByOtherDtm())
            {
                return Cynorix.Dtm.Ui.DataSource.Online;
            }

            return Cynorix.Dtm.Ui.DataSource.CachedOnline;
        }

        /// <summary>
        /// Gets a value indicating wheather another DTM is locking the device.
        /// Inheriting classes must implement this method depending on the protocol this DTM supports.
        /// </summary>
        /// <returns>True, if another DTM is locking the device. False otherwise</returns>
        protected virtual bool IsDevciceLockedByOtherDtm()
        {
            // By default no lock is assumed, so a non system GUI view reads online.
            return false;
        }

        /// <summary>
        /// The operation controller is only set here, so the refresh methods must not run before
        /// initialization.
        /// </summary>
        protected override void CustomInitialize()
        {
            base.CustomInitialize();

            Cynorix.Dtm.Ui.DataSource dataSource = GetCurrentDataSource();

            UserInterfaceFunctionComponent.Function.SetDataSource(dataSource);

            _identificationAreaVm.ShowIdentificationArea = UserInterfaceFunctionComponent.Function.ShowIdentificationArea;
            _dtmOperationController = UserInterfaceFunctionComponent.DtmOperation;
        }

        /// <summary>
        /// Handles DTM specific event messages.
        /// </summary>
        /// <param name="eventmessages">Indicates the event message from the device or device communication manager (DCM).</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Using design of dtmManager.")]
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            // Only the first matching branch runs, in this priority; an offline update in the same
            // batch hides a go offline event.
            if (eventmessages.Any(message => message is OfflineDataUpdateMessage))
            {
                RefreshIdentificationDataAsync();
                RefreshDataAsync(_dataSource);

            }
            else if (eventmessages.Any(message => message is OnlineParametersChangedEventData))
            {
                // Cannot select fitting page, because pages may have changed. May be refreshed now.
                      
                RefreshIdentificationDataAsync();
                RefreshDataAsync(_dataSource);
            }
            else if (eventmessages.Any(message => message is IdentificationDataUpdateEventMessage))
            {
                // Find returns the first such message, so later identification updates in the same
                // batch are ignored.
                DtmEventMessage message = eventmessages.Find(
                    message1 => message1 is IdentificationDataUpdateEventMessage);

                HandleIdentificationData(((IdentificationDataUpdateEventMessage) message).IdentificationData);
            }
            else if (eventmessages.Any(message => message is DtmGoOfflineEventData)
                     && _dataSource == DataSource.Online)
            {
                ProcessingGoOfflineEvent = true;
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            }
        }

        /// <summary>
        /// This method creates a request to get new identification data.
        /// </summary>
        private void RefreshIdentificationDataAsync()
        {
            // Runs in the background so the event handler returns without waiting for the request.
            var operation = new DtmOperation("RefreshIdentificationData",
                                             context => RefreshIdentificationData());
            _dtmOperationController.Start(operation, DtmOperationExecutionType.Background);
        }

        /// <summary>
        /// This method may be called to refresh the identification data.
        /// </summary>
        private void RefreshIdentificationData()
        {
            // Not a response to up button but to offline data updated, inform UI about new operation mode
            var initializeDtmUiRequest = new InitializeDtmUiRequest(UserInterfaceFunctionComponent.Function.InvokeId)
                                                                   {
                                                                       CultureName = CultureInfo.CurrentCulture.Name,
                                                                       OperationMode = OperationMode
                                                                   };

            SendRequestMessages(new FdtList<DtmRequestMessage>(initializeDtmUiRequest));
        }

        /// <summary>
        /// This method refreshes the data for the displayed page of the navigator.
        /// </summary>
        /// <param name="dataSource">The data source which identifies the data source online or offline.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Is disposed in callback.")]
        private void RefreshDataAsync(DataSource dataSource)
        {
            var operation = new DtmOperation("RefreshDataAsync",
                context => PageSelector.SelectedNode.PageViewModel.RefreshControlData(dataSource),
                RefreshDataCallback);

            _dtmOperationController.Start(operation, DtmOperationExecutionType.Background);
        }

        /// <summary>
        /// This is the callback which must be called after ending the operation.
        /// </summary>
        /// <param name="ar">The IaAsyncResult instance which identifies the open async call.</param>
        private void RefreshDataCallback(IAsyncResult ar)
        {
            // Ends the operation, rethrowing any exception from the refresh.
            DtmOperation.End(ar);
        }
    }
}
#pragma warning restore 1591
