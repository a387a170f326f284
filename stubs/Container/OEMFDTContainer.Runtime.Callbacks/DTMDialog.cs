// Stands in for the container's DTMDialog: the button sets, icons, default buttons and answers of frame message dialogs.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public static class DTMDialog
    {
        public enum MessageButtonsEnum
        {
            msgButtonsOK,
            msgButtonsOKCancel,
            msgButtonsYesNo,
            msgButtonsYesNoCancel,
            msgButtonsRetryCancel,
            msgButtonsAbortRetryIgnore
        }

        public enum MessageTypeEnum
        {
            msgNone,
            msgInformation,
            msgQuestion,
            msgExclamation,
            msgError
        }

        public enum DefaultMessageButtonsEnum
        {
            msgDefaultButtons1,
            msgDefaultButtons2,
            msgDefaultButtons3,
            msgDefaultButtonsOK1,
            msgDefaultButtonsCancel,
            msgDefaultButtonsIgnore,
            msgDefaultButtonsNo
        }

        public enum ResultMessageEnum
        {
            msgResultNone,
            msgResultOk,
            msgResultCancel,
            msgResultYes,
            msgResultNo,
            msgResultRetry,
            msgResultAbort,
            msgResultIgnore
        }
    }
}
