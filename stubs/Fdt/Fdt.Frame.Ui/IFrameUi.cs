// Stand-in for the FDT 2 standard's Fdt.Frame.Ui.IFrameUi interface.
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using System.Windows;
namespace Fdt.Frame.Ui
{
    public interface IFrameUi
    {
        IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, Object asyncState);
        IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, Object asyncState);
        IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, Object asyncState);
        void EndCloseDtmUi(IAsyncResult asyncResult);
        void EndOpenDtmUi(IAsyncResult asyncResult);
        FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult);
        MessageBoxResult ShowMessageBox(string messageBoxText);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);
        IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback);
    }
}
