/*
 * Implements IFrameUi over a FrameUiProxy. The five ShowMessageBox overloads and the Begin/End
 * pairs for opening, closing and modally opening a UI pass arguments and results straight through.
 * The IAsyncResult from a Begin call is therefore the proxy's own, and it goes back to the
 * matching End call. Only ShowProgress wraps its result, casting it to ProgressUiProxy and
 * returning a new ProgressUiLifetimeWrapper.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using AppDomainExtension.Proxy;
using System.Windows;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class FrameUiLifetimeWrapper : LifetimeWrapperBase<FrameUiProxy>, IFrameUi
    {
        internal FrameUiLifetimeWrapper(FrameUiProxy proxy)
            : base(proxy)
        {
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return Proxy.ShowMessageBox(messageBoxText);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return Proxy.ShowMessageBox(messageBoxText, caption);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Proxy.ShowMessageBox(messageBoxText, caption, button);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Proxy.ShowMessageBox(messageBoxText, caption, button, icon);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return Proxy.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
        }

        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            // There is no null check: the proxy's result is cast and wrapped as is, and the cancel
            // callback is handed to the proxy unchanged.
            return new ProgressUiLifetimeWrapper((ProgressUiProxy) Proxy.ShowProgress(message, cancelCallback));
        }

        public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, Object asyncState)
        {
            // The callback and state go to the proxy unwrapped, so completion is signalled however
            // the proxy invokes that callback.
            return Proxy.BeginOpenDtmUi(function, callback, asyncState);
        }

        public void EndOpenDtmUi(IAsyncResult asyncResult)
        {
            Proxy.EndOpenDtmUi(asyncResult);
        }

        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginCloseDtmUi(invokeId, callback, asyncState);
        }

        public void EndCloseDtmUi(IAsyncResult asyncResult)
        {
            Proxy.EndCloseDtmUi(asyncResult);
        }

        public IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginOpenDtmUiModal(function, callback, asyncState);
        }

        public FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult)
        {
            // This is the only End call here that returns a value: the FunctionResult of the modal
            // UI.
            return Proxy.EndOpenDtmUiModal(asyncResult);
        }
    }
}
