/*
 * Shows the modal online localization dialog for the device. CreateControl builds the view model
 * and its view, and InitializeAsync subscribes to DTM-specific events so that a communication stop
 * closes the window. CloseAsync first removes that subscription and then lets the view model
 * finish its own closing.
 */
using System;
using System.Threading.Tasks;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Ui;
using Telsarel.Dtm.Act20cGwt1.Gui.ViewModels;
using Telsarel.Dtm.Act20cGwt1.Gui.Views;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
    [DtmUserInterfaceFunction(Shared.Definitions.DefinedConstants.LocalizeDeviceFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.UserControl, IsModal = true)]
    public class LocalizationUiFunction : UserInterfaceFunctionBase
    {
        /// <summary>
        /// Null until CreateControl runs, and CloseAsync allows for that.
        /// </summary>
        private LocalizationVm _viewModel;

        /// <inheritdoc />
        public override UiOperationMode OperationMode => UiOperationMode.Online;

        /// <inheritdoc />
        public override object CreateControl()
        {
            _viewModel = new LocalizationVm(UserInterfaceFunctionComponent);
            return new LocalizationView(_viewModel);
        }

        /// <inheritdoc />
        protected override Task InitializeAsync(IProgress<ProgressInfo> progress)
        {
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += HandleDtmSpecificEvent;
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        protected override Task CloseAsync(IProgress<ProgressInfo> progress)
        {
            // Removing the handler first keeps a late Stopped event from sending a close request
            // while the view model is closing.
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= HandleDtmSpecificEvent;

            // If no view was ever created there is nothing to close, so a completed task is
            // returned.
            return _viewModel?.CloseAsync() ?? Task.CompletedTask;
        }

        private void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            foreach (var eventMessage in eventmessages)
            {
                // Each message in the batch is checked on its own, so one Stopped message anywhere
                // in the batch closes the window.
                HandleEventMessage(eventMessage);
            }
        }

        private void HandleEventMessage(DtmEventMessage eventMessage)
        {
            // Only a change to Stopped closes the window. Other states and message types are
            // ignored.
            if (eventMessage is CommunicationStateChangedEventMessage communicationStateChangedEventMessage &&
                communicationStateChangedEventMessage.CommunicationState == CommunicationState.Stopped)
            {
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            }
        }
    }
}
