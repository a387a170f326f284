// Stand-in for Cynorix.Dtm.IDtmUiMessaging, the FDT 2 standard's message channel from a DTM user interface to its DTM.
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IDtmUiMessaging
    {
        event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

        IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback asyncCallback, object asyncState = null);

        void CancelSendMessages(IAsyncResult asyncResult);

        FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);

        event TransactionClosedEventHandler TransactionClosed;

        event TransactionCommittedEventHandler TransactionCommitted;

        event TransactionStartedEventHandler TransactionStarted;

        DtmMessageTypes UiMessageTypes { get; }
    }
}
