using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;

namespace Telsarel.Core.DataAccess
{
    /// <summary>
    ///   Helper extensions for async sendtopics methods
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        ///   The <see cref="Task" /> related version of <see cref="IDtmUiMessaging.EndSendMessages" />
        /// </summary>
        /// <param name="dtmUiMessaging">dtm messaging</param>
        /// <param name="requests">The requests.</param>
        /// <param name="callback">
        ///   The callback for the first EndInvoke member function of the
        ///   <see cref="System.Threading.Tasks.Task" /> you get.
        /// </param>
        public static Task<FdtList<DtmResponseMessage>>
            SendTopics(this IDtmUiMessaging dtmUiMessaging,
                       FdtList<DtmRequestMessage> requests,
                       System.AsyncCallback callback = null)
        {
            // The callback goes to BeginSendMessages and the state is null. The task completes
            // with the result of EndSendMessages, and an exception thrown there faults the task.
            return Task.Factory.FromAsync(dtmUiMessaging.BeginSendMessages(requests, null, callback, null),
                                          dtmUiMessaging.EndSendMessages);
        }
    }
}
