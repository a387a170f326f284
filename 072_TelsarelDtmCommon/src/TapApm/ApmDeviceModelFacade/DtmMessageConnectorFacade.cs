/*
 * Adapts Task-based message processing to the IAsyncResult Begin/Cancel/End pattern, forwarding
 * each call to Core through TaskToApm. KnownMessageTypes is read live from Core on every access.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class DtmMessageConnectorFacade : Facade<IDtmMessageConnectorAsync>, IDtmMessageConnector
    {
        public DtmMessageConnectorFacade(IDtmMessageConnectorAsync dtmMessageConnectorAsync) : base(dtmMessageConnectorAsync)
        {
        }

        public IEnumerable<Type> KnownMessageTypes => Core.KnownMessageTypes;

        public IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            // Core.ProcessMessages is passed as a method group, and its Task result later becomes
            // the value returned by EndProcessMessages.
            return TaskToApm.Begin(Core.ProcessMessages, requestMessages, progressCallback, callback, asyncState);
        }

        /// <summary>
        /// Cancellation is keyed only by the IAsyncResult from BeginProcessMessages, so a caller
        /// must keep that handle.
        /// </summary>
        public void CancelProcessMessages(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult)
        {
            return TaskToApm.End<IEnumerable<DtmResponseMessage>>(asyncResult);
        }
    }
}
