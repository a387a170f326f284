// Stand-in for the DTM component runtime's messaging of a DTM instance (no registry serves it): what another
// DTM sends through the frame's proxy reaches the DTM's message connector.
using System;
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class RuntimeDtmMessaging : IDtmMessaging
    {
        private readonly IDtmMessageConnector _connector;

        public RuntimeDtmMessaging(IDtmMessageConnector connector)
        {
            _connector = connector;
        }

        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState) =>
            _connector.BeginProcessMessages(requests, progress, callback, asyncState);

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult) =>
            new FdtList<DtmResponseMessage>(_connector.EndProcessMessages(asyncResult).ToArray());

        public void CancelSendMessages(IAsyncResult asyncResult) => throw new NotSupportedException("The runtime's messaging cannot cancel.");

        public DtmMessageTypes PrivateMessageTypes => throw new NotSupportedException("The runtime's messaging keeps no message types.");
    }
}
