using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Ui;
using Telsarel.Dtm.Act20cCM.Gui.ViewModels;
using Telsarel.Dtm.Act20cCM.Gui.Views;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    /// <summary>
    /// The modal reset condition monitoring dialog the observe function opens (its custom action 104):
    /// OK sends the selected counters to the business logic, which clears them on the device.
    /// </summary>
    [DtmUserInterfaceFunction(DefinedConstants.ResetConditionMonitoringDialogFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.POPUP_DIALOG, IsModal = true)]
    public class ResetConditionMonitoringUiFunction : UserInterfaceFunctionBase
    {
        private readonly ResetConditionMonitoringVm _viewModel;

        /// <summary>
        /// Completed until OK is pressed, so CloseAsync can always await it.
        /// </summary>
        private Task _applyTask = Task.CompletedTask;

        public ResetConditionMonitoringUiFunction()
        {
            _viewModel = new ResetConditionMonitoringVm(() => UserInterfaceFunctionComponent.Function.SendCloseRequest(), ApplyAction);
        }

        public override UiOperationMode OperationMode => UiOperationMode.SnapIn;

        public override object CreateControl()
        {
            return new ResetConditionMonitoringView(_viewModel);
        }

        protected override Task InitializeAsync(IProgress<ProgressInfo> progress)
        {
            return Task.CompletedTask;
        }

        protected override Task CloseAsync(IProgress<ProgressInfo> progress)
        {
            // The function is not torn down while the reset request still runs.
            return _applyTask;
        }

        private void ApplyAction()
        {
            _applyTask = Task.Run(async () =>
            {
                try
                {
                    var request = new CmResetConditionMonitoringDataRequest(UserInterfaceFunctionComponent.Function.InvokeId, _viewModel.ResetInfo);
                    var response = (CmResetConditionMonitoringDataResponse)await UserInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(request, null, CancellationToken.None).ConfigureAwait(false);

                    // The business logic tells why the reset failed (device locked, reset failed).
                    if (!response.Success)
                    {
                        await UserInterfaceFunctionComponent.FrameUi.ShowMessageBoxAsync(response.ErrorMessage,
                            UserMessages.OperationFailed_Caption, MessageBoxButton.OK, MessageBoxImage.Hand).ConfigureAwait(false);
                    }
                }
                catch (Exception)
                {
                    await UserInterfaceFunctionComponent.FrameUi.ShowMessageBoxAsync(UserMessages.OperationFailed_Message,
                        UserMessages.OperationFailed_Caption, MessageBoxButton.OK, MessageBoxImage.Hand).ConfigureAwait(false);
                }

                // The dialog closes once the request has ended, whatever its outcome.
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            });
        }
    }
}
