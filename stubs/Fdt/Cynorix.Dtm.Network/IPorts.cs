// Stand-in for the FDT 2 standard's Cynorix.Dtm.Network.IPorts interface.
using System;

namespace Cynorix.Dtm.Network
{
    public interface IPorts
    {
        IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState);
        PortInfo EndGetPortInfo(IAsyncResult asyncResult);
    }
}
