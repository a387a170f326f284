using System;
using System.Windows;
using Fdt;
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
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IFrameUi.
    /// </summary>
    internal class FrameUiInteractor : Interactor<IFrameUi>, IFrameUi
    {
#region IFrameUi Members
        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginCloseDtmUi, invokeId, callback, asyncState);
            return asyncCallInteractor;
        }

        public void EndCloseDtmUi(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            callInteractor.EndXyz(WrappedObject.EndCloseDtmUi);
            callInteractor.Dispose();
        }

        public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginOpenDtmUi, function, callback, asyncState);
            return asyncCallInteractor;
        }

        public void EndOpenDtmUi(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            callInteractor.EndXyz(WrappedObject.EndOpenDtmUi);
            callInteractor.Dispose();
        }

        public IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            asyncCallInteractor.BeginXyzA(WrappedObject.BeginOpenDtmUiModal, function, callback, asyncState);
            return asyncCallInteractor;
        }

        public FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            FunctionResult returnValue = callInteractor.EndXyz(WrappedObject.EndOpenDtmUiModal);
            callInteractor.Dispose();
            return returnValue;
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.ShowMessageBox, messageBoxText);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.ShowMessageBox, messageBoxText, caption);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.ShowMessageBox, messageBoxText, caption, button);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.ShowMessageBox, messageBoxText, caption, button, icon);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(() => WrappedObject.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult));
        }

        public IProgressUi ShowProgress(string message, Fdt.Frame.Ui.CancelEventHandler cancelCallback)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.ShowProgress, message, cancelCallback);
        }

#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
