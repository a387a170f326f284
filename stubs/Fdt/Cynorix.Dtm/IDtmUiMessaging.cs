// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmUiMessaging interface.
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
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
namespace Cynorix.Dtm
{
    public interface IDtmUiMessaging
    {
        IAsyncResult BeginSendMessages(Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage> requests, Fdt.ProgressCallback<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> progress, AsyncCallback callback, object asyncState);
        void CancelSendMessages(IAsyncResult asyncResult);
        event Cynorix.Dtm.DtmUiEventOccuredEventHandler DtmSpecificEventOccured;
        Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);
        event Fdt.TransactionClosedEventHandler TransactionClosed;
        event Fdt.TransactionCommittedEventHandler TransactionCommitted;
        event Fdt.TransactionStartedEventHandler TransactionStarted;
        Cynorix.Dtm.DtmMessageTypes UiMessageTypes { get; }
    }
}
