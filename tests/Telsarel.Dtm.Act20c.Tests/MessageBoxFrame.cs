/*
 * Acts as the frame for DTM tests. All four short ShowMessageBox overloads pass into the
 * five-argument one, which stores the text in Messages under a lock and returns OK. ShowProgress
 * returns a ProgressBar that adds each percentage to the shared Progress list. Topology and audit
 * trail are null, and the calls that open or close DTM UI throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Cynorix.Dtm.Functions;
using Fdt;
using System.Windows;
using Cynorix.Dtm;
using Fdt.Frame;
using Fdt.Frame.Ui;

namespace Telsarel.Dtm.Act20c.Tests
{
    /// <summary>The frame around the DTM: it notes the message boxes the DTM shows and answers them with OK, and the progress it shows.</summary>
    internal class MessageBoxFrame : IFrameApplication, IFrameUi
    {
        /// <summary>
        /// The text of each message box, in the order shown; it is written under a lock on the list
        /// itself.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>Each percentage shown on a progress bar, in order.</summary>
        public readonly List<int> Progress = new List<int>();

        public IAuditTrail AuditTrail => null;
        public ITopology Topology => null;
        public IFrameUi FrameUi => this;

        /// <summary>
        /// Caption, buttons, icon and default are ignored, and the result is always OK, even when
        /// the DTM asks a Yes/No question.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            lock (Messages)
                Messages.Add(messageBoxText);
            return MessageBoxResult.OK;
        }

        /// <summary>
        /// Each call returns a new ProgressBar over the same list, so successive operations add to
        /// one sequence. The message and cancel callback are dropped, so no operation is ever
        /// cancelled.
        /// </summary>
        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback) => new ProgressBar(Progress);

        /// <summary>
        /// These overloads fill in OK buttons, no icon and an OK default, then forward to the full
        /// overload.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText) => ShowMessageBox(messageBoxText, null, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK);
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption) => ShowMessageBox(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK);
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button) => ShowMessageBox(messageBoxText, caption, button, MessageBoxImage.None, MessageBoxResult.OK);
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) => ShowMessageBox(messageBoxText, caption, button, icon, MessageBoxResult.OK);

        // Frame services the DTMs do not use here.
        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public void EndCloseDtmUi(IAsyncResult asyncResult) => throw new NotSupportedException();
        public void EndOpenDtmUi(IAsyncResult asyncResult) => throw new NotSupportedException();
        public FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult) => throw new NotSupportedException();

        /// <summary>
        /// Writes into the frame's Progress list under a lock on that list. Dispose does nothing,
        /// so the recorded values remain after the operation ends.
        /// </summary>
        private class ProgressBar : IProgressUi
        {
            private readonly List<int> _shown;

            public ProgressBar(List<int> shown) => _shown = shown;

            public void UpdateProgress(ProgressInfo progressInfo)
            {
                lock (_shown)
                    _shown.Add(progressInfo.PercentComplete);
            }

            public void Dispose()
            {
            }
        }
    }
}
