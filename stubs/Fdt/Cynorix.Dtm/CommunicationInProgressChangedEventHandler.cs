// Stand-in for the FDT 2 standard's CommunicationInProgressChangedEventHandler delegate.
using System;

namespace Cynorix.Dtm
{
    public delegate void CommunicationInProgressChangedEventHandler(Guid dtmSystemTag, bool isCommunicating);
}
