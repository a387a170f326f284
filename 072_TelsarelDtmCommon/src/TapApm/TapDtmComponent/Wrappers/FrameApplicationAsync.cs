/*
 * Gives the frame application and its UI a task-based interface. FrameApplicationAsync forwards
 * the audit trail and builds its UI and topology wrappers once, each with a getter that goes back
 * through the application getter. It reports a null UI when the underlying application has none.
 * FrameUiAsync turns the Begin/End pairs for opening and closing DTM user interfaces into tasks
 * through ApmToTask.FromApm, and it forwards message boxes and progress display directly.
 */
using System;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;
using Fdt.Frame;
using Fdt.Frame.Ui;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers
{
    internal class FrameApplicationAsync : LazyWrapper<IFrameApplication>, IFrameApplicationAsync
    {
        private readonly FrameUiAsync _frameUi;

        public FrameApplicationAsync(Func<IFrameApplication> frameApplicationGetter) : base(frameApplicationGetter)
        {
            // Kept in a field rather than exposed directly, so that the FrameUi property can
            // return null instead when the application has no UI.
            _frameUi = new FrameUiAsync(() => WrappedObject.FrameUi);
            Topology = new TopologyAsync(() => WrappedObject.Topology);
        }

        public IAuditTrail AuditTrail => WrappedObject.AuditTrail;

        public IFrameUiAsync FrameUi
        {
            get
            {
                // The getter runs here and again every time the returned wrapper is used, so this
                // null check only reflects the moment of this read. The UI that a later wrapper
                // call reaches may differ from the one checked here.
                if (WrappedObject.FrameUi == null)
                {
                    return null;
                }
                return _frameUi;
            }
        }

        public ITopologyAsync Topology { get; }
    }

    internal class FrameUiAsync : LazyWrapper<IFrameUi>, IFrameUiAsync
    {
        public FrameUiAsync(Func<IFrameUi> frameUiGetter) : base(frameUiGetter)
        {
        }

        public Task CloseDtmUiAsync(InvokeId invokeId)
        {
            var wrappedObject = WrappedObject;
            // These Begin/End pairs get no cancel method and no token, so the tasks for closing
            // and opening a DTM UI cannot be cancelled here.
            return ApmToTask.FromApm(wrappedObject.BeginCloseDtmUi, wrappedObject.EndCloseDtmUi, invokeId);
        }

        public Task OpenDtmUiAsync(UiFunction function)
        {
            var wrappedObject = WrappedObject;
            return ApmToTask.FromApm(wrappedObject.BeginOpenDtmUi, wrappedObject.EndOpenDtmUi, function);
        }

        public Task<FunctionResult> OpenDtmUiModalAsync(UiFunction function)
        {
            var wrappedObject = WrappedObject;
            // Unlike OpenDtmUiAsync, this task carries the FunctionResult that EndOpenDtmUiModal
            // returns.
            return ApmToTask.FromApm(wrappedObject.BeginOpenDtmUiModal, wrappedObject.EndOpenDtmUiModal, function);
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            // The message box and progress calls are synchronous and forward to the UI object that
            // is current at the time of the call.
            return WrappedObject.ShowMessageBox(messageBoxText);
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return WrappedObject.ShowMessageBox(messageBoxText, caption);
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button)
        {
            return WrappedObject.ShowMessageBox(messageBoxText, caption, button);
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            return WrappedObject.ShowMessageBox(messageBoxText, caption, button, icon);
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon, System.Windows.MessageBoxResult defaultResult)
        {
            return WrappedObject.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult);
        }

        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            return WrappedObject.ShowProgress(message, cancelCallback);
        }
    }
}
