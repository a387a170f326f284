/*
 * Drives the online diagnosis window for the device. InitializeAsync registers a Refresh action
 * and builds the view model. It then loads the initial diagnosis and identification data with one
 * request, and only after that subscribes to DTM-specific events, whose messages keep updating the
 * same view model. A communication change to Stopped, or the Refresh action, asks the frame to
 * close the function. CloseAsync removes the subscription added during initialization.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Telsarel.Dtm.Act20cGwt1.Gui.ViewModels;
using Telsarel.Dtm.Act20cGwt1.Gui.Views;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
    [DtmUserInterfaceFunction(4)]
    [DtmUserInterfaceFunctionControl(UiControlType.UserControl, IsModal = false)]
    [DeadlockDetectionTimeout(0)]
    public class DiagnosisUiFunction : UserInterfaceFunctionBase
    {
        /// <summary>
        /// Set in InitializeAsync, not in CreateControl, so the view built in CreateControl gets
        /// whatever this field holds at that moment.
        /// </summary>
        private DiagnosisVm _viewModel;

        /// <inheritdoc />
        public override UiOperationMode OperationMode => UiOperationMode.Online;

        /// <inheritdoc />
        public override object CreateControl()
        {
            return new DiagnosisView(_viewModel);
        }

        /// <inheritdoc />
        public override void InvokeStandardAction(StandardActionId action)
        {
            // Refresh is the only action handled, and it is answered with a close request; any
            // other action id is ignored.
            if (action == StandardActionId.Refresh)
            {
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            }
        }

        /// <inheritdoc />
        protected override async Task InitializeAsync(IProgress<ProgressInfo> progress)
        {
            UserInterfaceFunctionComponent.Function.SetStandardActions(
                new FdtList<StandardActionItem>(
                    new StandardActionItem(true, StandardActionId.Refresh)));

            _viewModel = new DiagnosisVm(UserInterfaceFunctionComponent);

            // Any failure of the initial request, including a wrong response count or type, shows
            // the partially online state, the same value set for Disturbed.
            try
            {
                var diagnosisInitResponse = await GetDiagnosisDataAsync().ConfigureAwait(false);

                _viewModel.Update(diagnosisInitResponse.GwtDiagnosisData);
                _viewModel.UpdateIdentificationData(diagnosisInitResponse.IdentificationData);
            }
            catch (Exception)
            {
                _viewModel.UpdateConnectionState(true);
            }

            // The subscription is added only after the view model exists and holds its first data,
            // because the handlers below call it without a null check; events raised while the
            // initial request is pending are not received.
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += HandleDtmSpecificEvent;

            // The window reports its data as read from the device, and it reports the parameters
            // summary as unavailable.
            UserInterfaceFunctionComponent.Function.SetDataSource(DataSource.Online);

            UserInterfaceFunctionComponent.Function.SetParametersSummaryState(ParametersSummaryState.Unavailable);
        }

        /// <inheritdoc />
        protected override Task CloseAsync(IProgress<ProgressInfo> progress)
        {
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= HandleDtmSpecificEvent;

            return Task.CompletedTask;
        }

        private void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            foreach (var eventMessage in eventmessages)
            {
                // Messages are handled one at a time in batch order; a type not matched in
                // HandleEventMessage is ignored.
                HandleEventMessage(eventMessage);
            }
        }

        private void HandleEventMessage(DtmEventMessage eventMessage)
        {
            // Each matched message type updates one part of the view: diagnosis data,
            // identification data or connection state.
            if (eventMessage is DiagnosisUpdateEventMessage diagnosisUpdateEventMessage)
            {
                _viewModel.Update(diagnosisUpdateEventMessage.GwtDiagnosisData);
            }
            else if (eventMessage is IdentificationDataUpdateEventMessage identificationDataUpdateEventMessage)
            {
                _viewModel.UpdateIdentificationData(identificationDataUpdateEventMessage.IdentificationData);
            }
            else if (eventMessage is CommunicationStateChangedEventMessage communicationStateChangedEventMessage)
            {
                if (communicationStateChangedEventMessage.CommunicationState == CommunicationState.Stopped)
                {
                    UserInterfaceFunctionComponent.Function.SendCloseRequest();
                }
                else
                {
                    // Every state other than Stopped lands here. The flag is true only for
                    // Disturbed.
                    _viewModel.UpdateConnectionState(communicationStateChangedEventMessage.CommunicationState == CommunicationState.Disturbed);
                }
            }
        }

        private async Task<DiagnosisInitResponse> GetDiagnosisDataAsync()
        {
            // The request carries the function's InvokeId. Single throws for zero or several
            // responses and the cast throws for any other type; InitializeAsync catches both.
            var requestMessage = new DiagnosisInitRequest(UserInterfaceFunctionComponent.Function.InvokeId);
            var responses = await UserInterfaceFunctionComponent.DtmUiMessaging.SendMessagesAsync(new FdtList<DtmRequestMessage>(requestMessage), null, CancellationToken.None).ConfigureAwait(false);
            return (DiagnosisInitResponse)responses.Single();
        }
    }
}
