// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Collections.Generic;
using Cynorix.Communication;

namespace Fdt.Frame
{

    /// <summary>The frame's project topology as a DTM sees it.</summary>
    public interface IFrameTopology
    {
        IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState);

        IDtmProxy EndGetDtm(IAsyncResult asyncResult);

        /// <summary>The DTMs below a channel.</summary>
        IEnumerable<TopologyNode> GetChildNodes(ChannelReference channel);
    }
}
