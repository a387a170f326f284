/*
 * Hosts the non-modal diagnosis user interface function. InitializeAsync sets a single OK action
 * and creates the DiagnosisVm. It then requests the initial diagnosis and identification data
 * through DTM UI messaging and subscribes to DTM-specific events that keep the view model current.
 * CloseAsync removes that subscription. If the initial request fails, the view shows a connection
 * error instead of failing initialization. A Stopped communication state closes the function.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Telsarel.Dtm.Act20cCM.Gui.ViewModels;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    [DtmUserInterfaceFunction(4)]
    [DtmUserInterfaceFunctionControl(UiControlType.UserControl, IsModal = false)]
    public class DiagnosisUiFunction : UserInterfaceFunctionBase
    {
        private DiagnosisVm _viewModel;

        public override UiOperationMode OperationMode => UiOperationMode.NonModal;

        public override object CreateControl()
        {
            // Hands over _viewModel, which is set only in InitializeAsync. Called before
            // initialization, the view would receive null.
            return new Views.DiagnosisView(_viewModel);
        }

        public override void InvokeStandardAction(StandardActionId action)
        {
            if (action == StandardActionId.Ok)
            {
                // Only OK is handled: it asks the host to close the function, and any other action
                // is ignored.
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            }
        }

        public override void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }

        protected override async Task InitializeAsync(IProgress<ProgressInfo> progress)
        {
            UserInterfaceFunctionComponent.Function.SetStandardActions(new FdtList<StandardActionItem>(
                new StandardActionItem(true, StandardActionId.Ok)));

            _viewModel = new DiagnosisVm(UserInterfaceFunctionComponent);

            try
            {
                // With ConfigureAwait(false), the view model updates below may run on a thread
                // pool thread rather than the UI thread.
                var initializationResponse = await GetDiagnosisDataAsync().ConfigureAwait(false);
                _viewModel.Update(initializationResponse.CmDiagnosisData);
                _viewModel.UpdateIdentificationData(initializationResponse.IdentificationData);
            }
            catch (Exception)
            {
                // Any exception is swallowed, including a wrong response type from
                // GetDiagnosisDataAsync, and is shown as a connection error. The view model then
                // keeps its initial data.
                _viewModel.UpdateConnectionState(true);
            }

            // The subscription is made only after the initial request completes, so events raised
            // during that request are not handled.
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += HandleDtmSpecificEvent;

            UserInterfaceFunctionComponent.Function.SetDataSource(DataSource.Online);
            UserInterfaceFunctionComponent.Function.SetParametersSummaryState(ParametersSummaryState.Unavailable);
        }

        protected override Task CloseAsync(IProgress<ProgressInfo> progress)
        {
            // Detaches the handler added in InitializeAsync, so no events reach the view model
            // after closing.
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= HandleDtmSpecificEvent;
            return Task.CompletedTask;
        }

        private void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            foreach (var eventMessage in eventmessages)
            {
                HandleEventMessage(eventMessage);
            }
        }

        private void HandleEventMessage(DtmEventMessage eventMessage)
        {
            // Message types other than diagnosis updates and communication state changes are
            // ignored.
            if (eventMessage is CmDiagnosisUpdateEventMessage diagnosisUpdateEventMessage)
            {
                HandleCmDiagnosisEventMessage(diagnosisUpdateEventMessage);
                return;
            }

            if (eventMessage is CommunicationStateChangedEventMessage dtmUiCommunicationMessage)
            {
                // Close the user interface function if disconnect message from the Business Logic DTM is received, because then the DTM was disconnected.
                if (dtmUiCommunicationMessage.CommunicationState == CommunicationState.Stopped)
                {
                    UserInterfaceFunctionComponent.Function.SendCloseRequest();
                }
                else
                {
                    // Any other state only updates the error indicator, which is true just for
                    // Disturbed.
                    _viewModel.UpdateConnectionState(dtmUiCommunicationMessage.CommunicationState == CommunicationState.Disturbed);
                }
            }
        }

        private void HandleCmDiagnosisEventMessage(CmDiagnosisUpdateEventMessage diagnosisUpdateEventMessage)
        {
            // Each part of the update message is optional, and a null part leaves that area of the
            // view unchanged. For example, a message carrying only CommunicationState Disturbed
            // just sets the error indicator to true.
            if (diagnosisUpdateEventMessage.CmDiagnosisData != null)
            {
                _viewModel.Update(diagnosisUpdateEventMessage.CmDiagnosisData);
            }

            if (diagnosisUpdateEventMessage.CommunicationState != null)
            {
                _viewModel.UpdateConnectionState(diagnosisUpdateEventMessage.CommunicationState.Value == CommunicationState.Disturbed);
            }

            if (diagnosisUpdateEventMessage.IdentificationData != null)
            {
                _viewModel.UpdateIdentificationData(diagnosisUpdateEventMessage.IdentificationData.Value);
            }
        }

        private async Task<CmDiagnosisInitResponse> GetDiagnosisDataAsync()
        {
            // The function's InvokeId is sent as the request payload.
            var xmlData = UserInterfaceFunctionComponent.Function.InvokeId;
            var message = new CmDiagnosisInitRequest(xmlData);

            var response = await UserInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(message, null, CancellationToken.None).ConfigureAwait(false);
            // A direct cast, so a response of any other type throws InvalidCastException.
            // InitializeAsync catches it.
            return (CmDiagnosisInitResponse)response;
        }
    }
}
