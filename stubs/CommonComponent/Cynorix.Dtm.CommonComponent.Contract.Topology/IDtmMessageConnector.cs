// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IDtmMessageConnector, an interface of the DTM component runtime (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>Where the runtime hands a DTM the private messages other DTMs send it.</summary>
    public interface IDtmMessageConnector
    {
        IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState);

        IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult);
    }
}
