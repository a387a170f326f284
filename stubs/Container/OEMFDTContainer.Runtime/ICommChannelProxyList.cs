// Stands in for the container's ICommChannelProxyList: the communication channels of a DTM.
using System.Collections.Generic;

namespace OEMFDTContainer.Runtime
{
    public interface ICommChannelProxyList : IEnumerable<ICommChannelProxy>
    {
        ICommChannelProxy this[int index] { get; }

        int Count();
    }
}
