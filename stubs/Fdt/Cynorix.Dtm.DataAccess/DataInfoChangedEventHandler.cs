// Stand-in for the FDT 2 standard's DataInfoChangedEventHandler delegate.
using System;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    public delegate void DataInfoChangedEventHandler(Guid dtmSystemTag, FdtList<IdReference> changedAccessbileData);
}
