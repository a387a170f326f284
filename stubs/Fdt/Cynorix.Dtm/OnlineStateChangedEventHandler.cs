// Stand-in for the FDT 2 standard's OnlineStateChangedEventHandler delegate.
using System;
using Cynorix.Communication;

namespace Cynorix.Dtm
{
    public delegate void OnlineStateChangedEventHandler(Guid dtmSystemTag, OnlineState onlineState, CommunicationError error);
}
