// Stand-in for the FDT 2 standard's ProcessDataChangedEventHandler delegate.
using System;
using Fdt;

namespace Cynorix.Dtm.IO
{
    public delegate void ProcessDataChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos);
}
