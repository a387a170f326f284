/*
 * Fills the message-connector contract without processing anything: begin, cancel and end each
 * throw NotImplementedException, so no request message is ever answered. KnownMessageTypes has
 * only a getter and no initializer, so it stays null.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Topology;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// The connector through which device commands are send.
    /// This implementation provides no functionality yet.
    /// </summary>
    public class CoreDtmMessageConnector : IDtmMessageConnector
    {
        /// <inheritdoc />
        public IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void CancelProcessMessages(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IEnumerable<Type> KnownMessageTypes { get; }
    }
}
