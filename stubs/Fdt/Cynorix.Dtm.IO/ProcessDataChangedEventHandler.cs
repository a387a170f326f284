// Stand-in for Cynorix.Dtm.IO.ProcessDataChangedEventHandler, the FDT 2 standard's notice of changed process data.
using System;
using Fdt;

namespace Cynorix.Dtm.IO
{
    public delegate void ProcessDataChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos);
}
