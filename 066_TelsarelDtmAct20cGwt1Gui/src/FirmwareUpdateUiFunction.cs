/*
 * Runs the modal firmware update dialog. The view model gets three callbacks in the constructor:
 * close, apply and load. Load sends the image path and reads the firmware and device versions from
 * the reply. Apply runs StartUpdate on a background task, then shows a finish message and sends
 * Finish when the device reports UploadFinished, and closes. Each step is one
 * FirmwareUpdateRequest sent through SendAsync, and CloseAsync waits for a running apply task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Ui;
using Telsarel.Dtm.Act20cGwt1.Gui.ViewModels;
using Telsarel.Dtm.Act20cGwt1.Gui.Views;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
    [DtmUserInterfaceFunction(Shared.Definitions.DefinedConstants.FirmwareUpdateFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.UserControl, IsModal = true)]
    public class FirmwareUpdateUiFunction : UserInterfaceFunctionBase
    {
        private readonly FirmwareUpdateVm _viewModel;
        /// <summary>
        /// Starts as a completed task so that CloseAsync can await it even if no update was ever
        /// applied.
        /// </summary>
        private Task _applyTask = Task.CompletedTask;

        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareUpdateUiFunction" /> class.
        /// </summary>
        public FirmwareUpdateUiFunction()
        {
            // The close callback does nothing while the component is null.
            _viewModel = new FirmwareUpdateVm(
                () => UserInterfaceFunctionComponent?.Function.SendCloseRequest(),
                ApplyActionAsync,
                LoadAction);
        }

        /// <inheritdoc />
        public override UiOperationMode OperationMode => UiOperationMode.Online;

        /// <inheritdoc />
        public override object CreateControl()
        {
            return new FirmwareUpdateView(_viewModel);
        }

        /// <inheritdoc />
        protected override Task InitializeAsync(IProgress<ProgressInfo> progress)
        {
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        protected override async Task CloseAsync(IProgress<ProgressInfo> progress)
        {
            // The function stays open until the StartUpdate and Finish sequence, including its own
            // close request, has completed.
            await _applyTask;
        }

        private async Task ApplyActionAsync()
        {
            // The sequence runs on a thread-pool task kept in _applyTask, so ApplyActionAsync
            // returns before the update has finished.
            _applyTask = Task.Run(async () =>
            {
                var finishContinue = await SendAsync(FirmwareUpdateCommands.StartUpdate, string.Empty).ConfigureAwait(false);
                // Only an UploadFinished answer shows the message and sends the
                // acknowledgement. A missing or differently typed response skips both.
                if (finishContinue?.Command == FirmwareUpdateCommands.UploadFinished)
                {
                    await UserInterfaceFunctionComponent.FrameUi.ShowMessageBoxAsync(
                        CwtGuiResources.FirmwareUpdateFinish_Protocol_MessageBox_Text,
                        CwtGuiResources.FirmwareUpdateFinish_Protocol_MessageBox_Caption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk).ConfigureAwait(false);
                    await SendAsync(FirmwareUpdateCommands.Finish, string.Empty).ConfigureAwait(false);
                }

                // The close request is sent after every StartUpdate reply, whether or not the
                // device reported UploadFinished.
                UserInterfaceFunctionComponent.Function.SendCloseRequest();
            });
        }

        private async Task<LoadResult> LoadAction(string imageFilePath)
        {
            var loadResult = await SendAsync(FirmwareUpdateCommands.DownloadFilePath, _viewModel.ImageFilePath);
            if (loadResult?.Command == FirmwareUpdateCommands.UploadSoftwareVersion)
            {
                // The reply data holds two fields separated by ';'. For example, "2.1;1.0" gives
                // firmware version "2.1" and device version "1.0".
                var data = loadResult.Data.Split(new[] { ';' });
                return new LoadResult
                {
                    Success = true,
                    FirmwareVersion = data[0],
                    DeviceVersion = data[1],
                };
            }

            // Any other command, or no reply at all, gives a failed result with no versions.
            return new LoadResult
            {
                Success = false,
            };
        }

        private async Task<FirmwareUpdateResponse> SendAsync(FirmwareUpdateCommands cmd, string data)
        {
            var responseMessage = await UserInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(
                new FirmwareUpdateRequest(UserInterfaceFunctionComponent.Function.InvokeId, cmd, data), null, CancellationToken.None);
            // A missing reply, or one of another type, becomes null, and callers test for that
            // with ?. on Command.
            return responseMessage as FirmwareUpdateResponse;
        }
    }
}
