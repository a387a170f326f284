// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmUiMessaging interface.
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IDtmUiMessaging
    {
        IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState);
        void CancelSendMessages(IAsyncResult asyncResult);
        event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;
        FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);
        event TransactionClosedEventHandler TransactionClosed;
        event TransactionCommittedEventHandler TransactionCommitted;
        event TransactionStartedEventHandler TransactionStarted;
        DtmMessageTypes UiMessageTypes { get; }
    }
}
