// Stand-in for the list of a DTM's communication channels.
using System.Collections;
using System.Collections.Generic;

namespace OEMFDTContainer.Runtime
{
    public class CommChannelProxyList : ICommChannelProxyList
    {
        private readonly List<ICommChannelProxy> _channels;

        public CommChannelProxyList(IEnumerable<ICommChannelProxy> channels)
        {
            _channels = new List<ICommChannelProxy>(channels);
        }

        public ICommChannelProxy this[int index]
        {
            get { return _channels[index]; }
        }

        public int Count()
        {
            return _channels.Count;
        }

        public IEnumerator<ICommChannelProxy> GetEnumerator()
        {
            return _channels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
