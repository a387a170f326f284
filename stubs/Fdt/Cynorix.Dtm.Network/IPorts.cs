// Stand-in for Cynorix.Dtm.Network.IPorts, an interface of the FDT 2 standard: the frame asks a DTM for its ports (only what the parts call).
using System;

namespace Cynorix.Dtm.Network
{
    public interface IPorts
    {
        IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState);

        PortInfo EndGetPortInfo(IAsyncResult asyncResult);
    }
}
