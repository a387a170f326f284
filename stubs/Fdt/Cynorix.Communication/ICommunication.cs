// Stand-in for the FDT 2 standard's Cynorix.Communication.ICommunication interface.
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
namespace Cynorix.Communication
{
    public interface ICommunication
    {
        IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelCommunicationRequest(IAsyncResult asyncResult);
        void CancelConnect(IAsyncResult asyncResult);
        FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);
        ConnectResponse EndConnect(IAsyncResult asyncResult);
        DisconnectResponse EndDisconnect(IAsyncResult asyncResult);
    }
}
