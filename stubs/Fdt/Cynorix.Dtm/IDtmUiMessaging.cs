// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Fdt;

namespace Cynorix.Dtm
{
    /// <summary>The channel from a DTM user interface to its DTM business logic.</summary>
    public interface IDtmUiMessaging
    {
        IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress,
            AsyncCallback callback, object asyncState);

        FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);

        /// <summary>Raised when the business logic sends an event message to the user interfaces.</summary>
        event Action<FdtList<DtmEventMessage>> DtmSpecificEventOccured;
    }
}
