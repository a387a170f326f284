// Stands in for the container's IEnvironmentGui: the frame's message dialogs and windows for DTMs.
using OEMFDTContainer.Runtime.Callbacks;

namespace OEMFDTContainer.Runtime
{
    public interface IEnvironmentGui
    {
        DTMDialog.ResultMessageEnum ShowDialog(string dtmID, string text, string caption,
            DTMDialog.MessageButtonsEnum buttons, DTMDialog.MessageTypeEnum icon,
            DTMDialog.DefaultMessageButtonsEnum defaultButton, string helpFile, string helpContext);

        IEnvironmentWindow OpenWindow(string dtmID, string caption, string functionID, bool isDefaultOfflineWindow,
            bool isDefaultOnlineWindow, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback);

        IEnvironmentDialog OpenDialog(string dtmID, string caption, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback);

        Fdt.Frame.Ui.IProgressUi ShowProgress(string dtmId, string caption, Fdt.Frame.Ui.CancelEventHandler cancelCallback);

        string GetWindowCaption(string dtmID, string defaultCaption, bool defaultCaptionIsApplicationID);

        bool NotifyUiFunctionFailedToClose(string dtmId, Cynorix.Dtm.Functions.UiFunction uiFunction, string dtmTag, bool unexpectedError);
    }
}
