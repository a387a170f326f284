/*
 * Shows a modal dialog in which the user chooses which factory defaults to restore. The view model
 * gets two callbacks: one closes the dialog and the other starts ApplyAction. ApplyAction runs on
 * a background task. It turns the view model's two choices into option flags, sends a restore
 * request over the DTM UI messaging, and shows a message box when the reply reports an error or
 * anything throws. It then asks for the dialog to close. CloseAsync awaits that stored task, so
 * closing waits for a pending restore to finish.
 */
using System;
using System.Threading.Tasks;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Ui;
using Fdt.Frame.Ui;
using Telsarel.Dtm.Act20cGwt1.Gui.ViewModels;
using Telsarel.Dtm.Act20cGwt1.Gui.Views;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
  [DtmUserInterfaceFunction(Shared.Definitions.DefinedConstants.RestoreFactoryDefaultsDialogFunctionId)]
  [DtmUserInterfaceFunctionControl(UiControlType.POPUP_DIALOG, IsModal = true)]
  public class RestoreFactoryDefaultsUiFunction : UserInterfaceFunctionBase
  {
    private readonly RestoreFactoryDefaultsVm _viewModel;
    /// <summary>
    /// Starts as a completed task so CloseAsync can await it even when Apply was never pressed.
    /// </summary>
    private Task _applyTask = Task.CompletedTask;

    public RestoreFactoryDefaultsUiFunction()
    {
      _viewModel = new RestoreFactoryDefaultsVm(() => UserInterfaceFunctionComponent.Function.SendCloseRequest(), ApplyAction);
    }

    public override UiOperationMode OperationMode => UiOperationMode.SnapIn;

    /// <summary>
    /// Creates the control.
    /// </summary>
    /// <returns>Control.</returns>
    public override object CreateControl()
    {
      // We have a modal dialog, that allows for user input, therefore no DTM communication necessary at this time.
      return new RestoreFactoryDefaultsView(_viewModel);
    }

    #region UserInterfaceFunctionBase Implementation [Asynchronous Methods]

    protected override Task InitializeAsync(IProgress<ProgressInfo> progress)
    {
      // Nothing is read from the device before the dialog is shown.
      return Task.CompletedTask;
    }

    protected override async Task CloseAsync(IProgress<ProgressInfo> progress)
    {
      // Waits for the restore request, its message box and its close request when Apply was
      // pressed.
      await _applyTask;
    }

    #endregion

    /// <summary>
    /// Raises when apply button is pressed.
    /// </summary>
    private void ApplyAction()
    {
      // The task is stored so CloseAsync can wait for it; pressing Apply again replaces the stored
      // task with the new one.
      _applyTask =
        Task.Run(async () =>
        {
          try
          {
            var invokeId = UserInterfaceFunctionComponent.Function.InvokeId;

            var request = new RestoreFactoryDefaultsRequest(invokeId, GetOptions());
            // A reply of any other type fails the cast with an exception, which the catch below
            // reports as a generic failure.
            var response = (RestoreFactoryDefaultsResponse)await UserInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(request, null, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // A null or empty error description counts as success, and no message is shown.
            if (!string.IsNullOrEmpty(response.ErrorDescription))
            {
              await UserInterfaceFunctionComponent.FrameUi.ShowMessageBoxAsync(response.ErrorDescription,
                UserMessages.OperationFailed_Caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand).ConfigureAwait(false);
            }
          }
          catch (Exception)
          {
            await UserInterfaceFunctionComponent.FrameUi.ShowMessageBoxAsync(UserMessages.OperationFailed_Message,
              UserMessages.OperationFailed_Caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
          }

          // Reached after success, after an error reply and after an exception, so the dialog is
          // always asked to close.
          UserInterfaceFunctionComponent.Function.SendCloseRequest();
        });
    }

    #region DTM UI Messages

    private RestoreFactoryDefaultsOptions GetOptions()
    {
      // Starts with no flags set. With both boxes checked the result is AllSettingsExceptNetwork |
      // NetworkSettings; with neither checked the value 0 is sent.
      var result = (RestoreFactoryDefaultsOptions)0;
      if (_viewModel.AllSettingsExceptNetwork)
      {
        result |= RestoreFactoryDefaultsOptions.AllSettingsExceptNetwork;
      }

      if (_viewModel.NetworkSettings)
      {
        result |= RestoreFactoryDefaultsOptions.NetworkSettings;
      }

      return result;
    }

    #endregion
  }
}
