// Stands in for the container's IEnvironmentGui: the frame's message dialogs and windows for DTMs.
using OEMFDTContainer.Runtime.Callbacks;

namespace OEMFDTContainer.Runtime
{
    public interface IEnvironmentGui
    {
        DTMDialog.ResultMessageEnum ShowDialog(string dtmID, string text, string caption,
            DTMDialog.MessageButtonsEnum buttons, DTMDialog.MessageTypeEnum icon,
            DTMDialog.DefaultMessageButtonsEnum defaultButton, string helpFile, string helpContext);
    }
}
