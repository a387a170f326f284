/*
 * Shows debug events from the device in an online debug view. CreateControl builds the view model
 * and its view, InitializeAsync subscribes to DTM-specific events and CloseAsync removes that
 * subscription. The handler passes each DebugEventMessage in an event batch to the view model and
 * ignores every other message type.
 */
using System;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Ui;
using Telsarel.Dtm.Act20cGwt1.Gui.ViewModels;
using Telsarel.Dtm.Act20cGwt1.Gui.Views;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
    [DtmUserInterfaceFunction(106)]
    public class DebugUiFunction : UserInterfaceFunctionBase
    {
        /// <summary>
        /// Set in CreateControl and null until then, which is why the event handler uses a
        /// null-conditional call.
        /// </summary>
        private DebugVm _viewModel;

        /// <inheritdoc />
        public override string DtmSystemGuiLabel { get; set; }

        /// <inheritdoc />
        public override UiOperationMode OperationMode => UiOperationMode.Online;

        /// <inheritdoc />
        public override object CreateControl()
        {
            _viewModel = new DebugVm();
            return new DebugView(_viewModel);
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
            UserInterfaceFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= HandleDtmSpecificEvent;
            return Task.CompletedTask;
        }

        private void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventmessages)
        {
            foreach (var eventMessage in eventmessages)
            {
                if (eventMessage is DebugEventMessage debugEventMessage)
                {
                    // Debug messages in a batch that arrives before CreateControl has run are
                    // dropped here instead of throwing.
                    _viewModel?.HandleDebugEventMessage(debugEventMessage);
                }
            }
        }
    }
}
