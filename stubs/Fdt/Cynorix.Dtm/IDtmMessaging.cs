// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmMessaging interface.
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IDtmMessaging
    {
        IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState);
        void CancelSendMessages(IAsyncResult asyncResult);
        FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);
        DtmMessageTypes PrivateMessageTypes { get; }
    }
}
