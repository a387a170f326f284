/*
 * Proxies the frame's UI services for a DTM: it opens and closes DTM user interfaces
 * asynchronously and shows message boxes and progress displays synchronously. Each Begin call
 * creates an async call interactor without progress, starts the wrapped Begin method through it
 * and returns it as the IAsyncResult. The matching End takes it back, collects the result and
 * disposes it. Message boxes and progress go through a synchronous call interactor that invokes
 * the wrapped overload and returns its result. No events are wrapped.
 */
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
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using Fdt;
using System.Windows;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IFrameUi.
    /// </summary>
    internal class FrameUiInteractor : Interactor<IFrameUi>, IFrameUi
    {
#region IFrameUi Members
        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, Object asyncState)
        {
            // The cast to ProgressCallback selects the non-generic overload of
            // CreateAsyncCallInteractor; a bare null could also match a generic
            // ProgressCallback<T> parameter.
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            // BeginXyzA matches the BeginMethodA<T1> shape: one argument plus callback and state,
            // with no progress.
            interactor.BeginXyzA<InvokeId>(WrappedObject.BeginCloseDtmUi, invokeId, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, Object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<UiFunction>(WrappedObject.BeginOpenDtmUi, function, callback, asyncState);
            return interactor;
        }

        /// <summary>
        /// Works the same as BeginOpenDtmUi, but EndOpenDtmUiModal also yields the FunctionResult
        /// the wrapped object returns.
        /// </summary>
        public IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, Object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<UiFunction>(WrappedObject.BeginOpenDtmUiModal, function, callback, asyncState);
            return interactor;
        }

        /// <summary>
        /// CheckAsyncResult only verifies the type. It throws ArgumentException for any
        /// IAsyncResult that is not an IAsyncCallInteractor.
        /// </summary>
        public void EndCloseDtmUi(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndCloseDtmUi);
            interactor.Dispose();
        }

        public void EndOpenDtmUi(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndOpenDtmUi);
            interactor.Dispose();
        }

        public FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The explicit type argument picks the EndXyz form that returns a value; the two End
            // methods above use the form without a result.
            FunctionResult result = interactor.EndXyz<FunctionResult>(WrappedObject.EndOpenDtmUiModal);
            interactor.Dispose();
            return result;
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            // The type arguments, with the return type last, tell the compiler which
            // ShowMessageBox overload of the method group to bind, since the method group has
            // several.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, string, MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText, caption);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, string, MessageBoxButton, MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText, caption, button);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, string, MessageBoxButton, MessageBoxImage, MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText, caption, button, icon);
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            // MessageBoxResult appears twice here: first as the type of the defaultResult
            // argument, last as the return type.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, string, MessageBoxButton, MessageBoxImage, MessageBoxResult, MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText, caption, button, icon, defaultResult);
        }

        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            // The IProgressUi is returned just as MethodCall yields it from the wrapped
            // ShowProgress.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, CancelEventHandler, IProgressUi>(WrappedObject.ShowProgress, message, cancelCallback);
        }


#endregion
#region Interactor overrides

        /// <summary>
        /// Empty: this class relays no events from the wrapped object.
        /// </summary>
        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
