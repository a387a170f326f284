/*
 * Provides an online UI function that shows live measured values. InitializeAsync registers the
 * Close action, adds a reset action for administrators, creates the view model and subscribes to
 * DTM-specific events. It then starts an unawaited request that fills the view model with the
 * initial connection state, identification data and observe data. Later ObserveUpdateEventMessage
 * events push partial updates, and a Stopped communication state asks the frame to close the
 * function. _initializedEvent ties the background load to CloseAsync, so closing waits until
 * loading has finished or failed.
 */
using System;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Nito.AsyncEx;
using Telsarel.Dtm.Act20cCM.Gui.Views;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.TapApm;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cCM.Gui.ObserveUi
{
   /// <summary>
   /// Defines the UI-Function for observing the measured values
   /// </summary>
   [Cynorix.Dtm.CommonComponent.Contract.Configuration.DtmUserInterfaceFunctionAttribute(6)]
   [Cynorix.Dtm.CommonComponent.Contract.Configuration.DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.UserControl)]
   public class ObserveUiFunction : UserInterfaceFunctionBase
   {
      /// <summary>
      /// Stays null until InitializeAsync runs, and CreateControl and the event handlers use it
      /// from then on.
      /// </summary>
      private ObserveUiViewModel _viewModel;
      /// <summary>
      /// Only the finally block of InitViewModelAsync sets this, and CloseAsync waits on it.
      /// </summary>
      private readonly AsyncManualResetEvent _initializedEvent = new AsyncManualResetEvent();

      /// <summary>
      /// Defines if the UId works in UI or RUN mode
      /// </summary>
      public override UiOperationMode OperationMode => UiOperationMode.Online;

      /// <summary>
      /// Expects InitializeAsync to have run already, because that is where _viewModel is assigned.
      /// </summary>
      public override Object CreateControl()
      {
         return new ObserveViewControl(_viewModel);
      }

      public override void InvokeStandardAction(StandardActionId action)
      {
         // Only Close is handled, and every other standard action is ignored.
         switch (action)
         {
            case StandardActionId.Close:
            {
               this.UserInterfaceFunctionComponent.Function.SendCloseRequest();
               break;
            }
         }
      }

      /// <summary>
      /// Only id 104 is handled, the same id that InitializeAsync registers for administrators. It
      /// opens the reset dialog modally and awaits it.
      /// </summary>
      public override async void InvokeCustomAction(Int32 actionId)
      {
         switch (actionId)
         {
            case 104:
            {
               var function = new UiFunction
                  {
                     FunctionId = Shared.Definitions.DefinedConstants.ResetConditionMonitoringDialogFunctionId,
                     Label = CmGuiResourceStrings.UiFunction_ResetConditionMonitoring_ShortLabel,
                  };

               var frameUi = this.UserInterfaceFunctionComponent.FrameUi;
               await frameUi.OpenDtmUiModalAsync(function);
               break;
            }
         }
      }

      /// <summary>
      /// Nothing is done here beyond writing a log entry.
      /// </summary>
      public override void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
      {
         this.UserInterfaceFunctionComponent.Logger.LogInfo(this, "Possible Deadlock detected. ");
      }

      /// <summary>
      /// Returns a completed task at once, while the view model keeps loading in the background.
      /// Until that load ends, IsInitializing stays true.
      /// </summary>
      protected override Task InitializeAsync(IProgress<ProgressInfo> progress)
      {
         var standardActions = new FdtList<StandardActionItem>
            {
               new StandardActionItem(true, StandardActionId.Close)
            };

         this.UserInterfaceFunctionComponent.Function.SetStandardActions(standardActions);
         // The reset action is registered only for Administrator users, so other users never
         // trigger action 104.
         if (this.UserInterfaceFunctionComponent.GetUserInfo().Level == Fdt.UserInfo.UserLevel.Administrator)
         {
            this.UserInterfaceFunctionComponent.Function.SetCustomActions(
               new FdtList<ApplicationSpecificActionItem>
                  {
                     new ApplicationSpecificActionItem(
                           true,
                           104,
                           CmGuiResourceStrings.UiFunction_ResetConditionMonitoring_ShortLabel + "…",
                           CmGuiResourceStrings.UiFunction_ResetConditionMonitoring_Description)
                  });
         }

         // The view model is created before the event subscription, so HandleDtmSpecificEvent
         // never sees a null _viewModel.
         _viewModel = new ObserveUiViewModel(this.UserInterfaceFunctionComponent);
         this.UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += this.HandleDtmSpecificEvent;

         this.UserInterfaceFunctionComponent.Function.SetDataSource(DataSource.DtmMemory);
         this.UserInterfaceFunctionComponent.Function.SetParametersSummaryState(ParametersSummaryState.Unavailable);
         // This call is not awaited, so the initial data arrives after InitializeAsync has
         // returned.
         InitViewModelAsync().FireAndForget();
         return Task.CompletedTask;
      }

      private async Task InitViewModelAsync()
      {
         try
         {
         // The request carries this function's InvokeId, and the reply is cast straight to
         // InitObserveUiResponse. If the send or the cast throws, the updates below are skipped,
         // but the finally block still runs.
         var response =
            (InitObserveUiResponse)await this.UserInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(new InitObserveUiRequest(this.UserInterfaceFunctionComponent.Function.InvokeId), null, System.Threading.CancellationToken.None).ConfigureAwait(false);

         // Only the Disturbed state maps to true, and every other state shows the connection as
         // not disturbed.
         _viewModel.UpdateConnectionState(response.CommunicationState == CommunicationState.Disturbed);
         _viewModel.UpdateIdentificationData(response.IdentificationData);
         _viewModel.UpdateObserveData(response.ObserveData);

         // This comes after all three updates, so IsInitializing turns false only once the view
         // model holds the initial data.
         _viewModel.MarkAsInitialized();
         }
         finally
         {
            // Set last, so CloseAsync resumes only after the view model has been filled or loading failed.
            _initializedEvent.Set();
         }
      }

      /// <summary>
      /// Unsubscribing first means no further updates reach the view model while the method waits
      /// for initialization.
      /// </summary>
      protected override async Task CloseAsync(IProgress<ProgressInfo> progress)
      {
         this.UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= this.HandleDtmSpecificEvent;
         // Wait until initialize is compleated
         await _initializedEvent.WaitAsync().ConfigureAwait(false);
      }

      /// <summary>
      /// Each message in the batch is handled in order, and message types not matched below are
      /// ignored.
      /// </summary>
      private void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
      {
         foreach (var eventMessage in eventmessages)
         {
            if (eventMessage is ObserveUpdateEventMessage observeUpdateEventMessage)
            {
               this.HandleObserveUpdateEventMessage(observeUpdateEventMessage);
            }
            else if (eventMessage is CommunicationStateChangedEventMessage
                     && ((CommunicationStateChangedEventMessage)eventMessage).CommunicationState ==
                     CommunicationState.Stopped)
            {
               // A close request is sent for each Stopped message in the batch.
               this.UserInterfaceFunctionComponent.Function.SendCloseRequest();
            }
         }
      }

      private void HandleObserveUpdateEventMessage(ObserveUpdateEventMessage observeUpdateEventMessage)
      {
         // Each field of the update is optional, and a null field leaves that part of the view
         // model unchanged.
         if (observeUpdateEventMessage.ObserveData != null)
         {
            _viewModel.UpdateObserveData(observeUpdateEventMessage.ObserveData);
         }

         if (observeUpdateEventMessage.CommunicationState != null)
         {
            _viewModel.UpdateConnectionState(
               observeUpdateEventMessage.CommunicationState == CommunicationState.Disturbed);
         }

         if (observeUpdateEventMessage.IdentificationData != null)
         {
            // IdentificationData is nullable here, so .Value unwraps it after the null check.
            _viewModel.UpdateIdentificationData(observeUpdateEventMessage.IdentificationData.Value);
         }
      }
   }
}
