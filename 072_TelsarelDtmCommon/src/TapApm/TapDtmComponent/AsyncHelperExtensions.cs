/*
 * Adds async conveniences on top of the frame UI and DTM UI messaging interfaces. Each message-box
 * overload runs the synchronous ShowMessageBox on a thread-pool thread through Task.Run and
 * returns its result as a task. SendMessageAsync turns the list-based SendMessagesAsync into a
 * call for a single request and a single response.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Fdt;
using Cynorix.Dtm;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers;
using IDtmComponent = Cynorix.Dtm.CommonComponent.Contract.IDtmComponent;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    /// <summary>
    /// AsyncHelperExtensions.
    /// </summary>
    public static class AsyncHelperExtensions
    {
        public static Task<MessageBoxResult> ShowMessageBoxAsync(this IFrameUiAsync frameUi, string messageBoxText)
        {
            // Task.Run makes ShowMessageBox execute off the caller's thread, and the returned task
            // completes when ShowMessageBox returns.
            return Task.Run(() => frameUi.ShowMessageBox(messageBoxText));
        }

        public static Task<MessageBoxResult> ShowMessageBoxAsync(this IFrameUiAsync frameUi, string messageBoxText, string caption)
        {
            return Task.Run(() => frameUi.ShowMessageBox(messageBoxText, caption));
        }

        public static Task<MessageBoxResult> ShowMessageBoxAsync(this IFrameUiAsync frameUi, string messageBoxText, string caption, MessageBoxButton button)
        {
            return Task.Run(() => frameUi.ShowMessageBox(messageBoxText, caption, button));
        }

        public static Task<MessageBoxResult> ShowMessageBoxAsync(this IFrameUiAsync frameUi, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Task.Run(() => frameUi.ShowMessageBox(messageBoxText, caption, button, icon));
        }

        public static Task<MessageBoxResult> ShowMessageBoxAsync(this IFrameUiAsync frameUi, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return Task.Run(() => frameUi.ShowMessageBox(messageBoxText, caption, button, icon, defaultResult));
        }

        public static async Task<DtmResponseMessage> SendMessageAsync(this IDtmUiMessagingAsync dtmUiMessaging, DtmRequestMessage requestMessage, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // The single request is wrapped in a one-element FdtList. ConfigureAwait(false) lets
            // the rest of this method continue without the caller's synchronization context.
            var responseMessages = await dtmUiMessaging.SendMessagesAsync(new FdtList<DtmRequestMessage>(requestMessage), progress, cancellationToken).ConfigureAwait(false);
            // Single throws InvalidOperationException unless exactly one response comes back, for
            // example when the response list is empty or holds two entries.
            return responseMessages.Single();
        }
    }
}
