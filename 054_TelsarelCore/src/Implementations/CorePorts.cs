/*
 * Port information is not available here: both the Begin and End calls throw
 * NotSupportedException.
 */
using System;
using Cynorix.Dtm.Network;

namespace Telsarel.Core.Implementations
{
    public class CorePorts : IPorts
    {
        public IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public PortInfo EndGetPortInfo(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }
    }
}
