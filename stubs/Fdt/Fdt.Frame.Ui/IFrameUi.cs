// Stand-in for the FDT 2 standard's Fdt.Frame.Ui.IFrameUi interface: the frame opens and closes DTM UIs, shows message boxes and progress.
using System;
using System.Windows;
using Cynorix.Dtm.Functions;

namespace Fdt.Frame.Ui
{
    public interface IFrameUi
    {
        IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState);
        void EndCloseDtmUi(IAsyncResult asyncResult);

        IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState);
        void EndOpenDtmUi(IAsyncResult asyncResult);

        IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState);
        FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult);

        MessageBoxResult ShowMessageBox(string messageBoxText);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);

        IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback);
    }
}
