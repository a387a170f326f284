/*
 * Shows a modal dialog that reads the station configuration when it opens and, on confirmation,
 * asks the device to update it. InitializeAsync must finish before CreateControl, because the view
 * model is built from the response stored there. SendUpdateRequest disables the view and sends the
 * update request while a progress indicator is shown. It then requests the dialog close and shows
 * a failure box if the reply is an ErrorResponse. Exceptions are logged and also lead to a close
 * request. CloseAsync awaits the stored update task, so closing waits for the update.
 */
using System;
using System.Threading.Tasks;
using Fdt;
using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Ui;
using Fdt.Frame.Ui;
using SydaRio.DtmManager.DtmUiMessages;
using Telsarel.Dtm.Act20cGwt1.Gui.ViewModels;
using Telsarel.Dtm.Act20cGwt1.Gui.Views;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapGui;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
  [DtmUserInterfaceFunction(Shared.Definitions.DefinedConstants.UpdateStationConfigurationDialogFunctionId)]
  [DtmUserInterfaceFunctionControl(UiControlType.POPUP_DIALOG, IsModal = true)]
  public class UpdateStationConfigurationUiFunction : UserInterfaceFunctionBase
  {
    /// <summary>
    /// Set in InitializeAsync and handed to the view model in CreateControl; it is never null once
    /// initialization has succeeded.
    /// </summary>
    private ReadStationConfigurationResponse _readStationConfigurationResponse;
    /// <summary>
    /// Kept so SendUpdateRequest can disable the view while the update runs.
    /// </summary>
    private UpdateStationConfigurationView _view;
    private Task _updateTask = Task.CompletedTask;
    public override UiOperationMode OperationMode => UiOperationMode.PopUpAssetManagement; // We have a modal dialog, that allows for user input.

    /// <summary>
    /// Overwritten method from UserInterfaceFunctionBase
    /// Asynchronously initializes the UI Function.
    /// Each UserInterfaceBaseFunction has to implement this method.
    /// This method is called after connecting to the device. It's there to get initial
    /// data from the device.
    /// </summary>
    /// <param name="progress">(Optional) Progress reporting interface. The UserInterfaceFunction
    /// should report any progress, otherwise the UI will not know what's going on.</param>
    /// <returns>The Task</returns>
    /// <exception cref="FdtOperationFailedException">Thrown if Initialization fails.</exception>
    protected override async Task InitializeAsync(IProgress<ProgressInfo> progress)
    {
      var invokeId = UserInterfaceFunctionComponent.Function.InvokeId;
      var dtmResponseMessage = await UserInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(new ReadStationConfigurationRequest(invokeId), null, System.Threading.CancellationToken.None).ConfigureAwait(false);
      // The as cast yields null for any other reply type, and that is turned into an
      // FdtOperationFailedException below.
      _readStationConfigurationResponse = dtmResponseMessage as ReadStationConfigurationResponse;

      if (_readStationConfigurationResponse == null)
      {
        throw new FdtOperationFailedException();
      }
    }

    public override object CreateControl()
    {
      // The view is both stored and returned. The view model gets the initial configuration, a
      // callback that closes the dialog, and SendUpdateRequest as its confirm action.
      return _view = new UpdateStationConfigurationView(new UpdateStationConfigurationVm(_readStationConfigurationResponse,
        () => UserInterfaceFunctionComponent.Function.SendCloseRequest(), SendUpdateRequest));
    }

    protected override async Task CloseAsync(IProgress<ProgressInfo> progress)
    {
      await _updateTask;
    }

    private async void SendUpdateRequest()
    {
      DtmResponseMessage dtmResponseMessage;
      // Blocks input in the view before the background work starts, so the update cannot be
      // confirmed again from the view while it is pending.
      _view.IsEnabled = false;

      // The task is stored so CloseAsync can wait for the update to finish.
      _updateTask = Task.Run(async () =>
      {
        try
        {
          // The progress indicator is disposed when this block ends, before the close request and
          // any error message.
          using (var ui = UserInterfaceFunctionComponent.FrameUi.ShowProgress(CwtGuiResources.UpdateStationConfigurationUi_ProgressInfoText, null))
          {
            ui.UpdateProgress(new ProgressInfo(-1));
            var invokeId = UserInterfaceFunctionComponent.Function.InvokeId;

            dtmResponseMessage =
              await UserInterfaceFunctionComponent.DtmUiMessaging.SendMessageAsync(new UpdateStationConfigurationRequest(invokeId), null, System.Threading.CancellationToken.None);
          }

          // The close is requested before the failure box is shown, so the error message appears
          // after the dialog has been asked to close.
          UserInterfaceFunctionComponent.Function.SendCloseRequest();

          // Only an ErrorResponse counts as failure, and it shows fixed text; any other reply is
          // treated as success.
          if (dtmResponseMessage is ErrorResponse)
          {
            UserInterfaceFunctionComponent.FrameUi.ShowMessageBox(CwtGuiResources.UpdateStationConfiguration_UpdateFailed_MessageBox_Text,
              CwtGuiResources.UpdateStationConfiguration_UpdateFailed_MessageBox_Caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
          }
        }
        catch (Exception ex)
        {
          // Exceptions are logged instead of shown to the user, and the dialog is then closed.
          UserInterfaceFunctionComponent.Logger.LogError(this, ex, "Updating the station configuration failed.");
          UserInterfaceFunctionComponent.Function.SendCloseRequest();
        }
      });
    }
  }
}
