// Stand-in for the FDT 2 standard's ActiveTypeChangedEventHandler delegate.
using System;

namespace Cynorix.Dtm
{
    public delegate void ActiveTypeChangedEventHandler(Guid dtmSystemTag, TypeInfo newType);
}
