// Stand-in for Cynorix.Dtm.DataAccess.DataInfoChangedEventHandler, the FDT 2 standard's notice of changed data items.
using System;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    public delegate void DataInfoChangedEventHandler(Guid dtmSystemTag, FdtList<IdReference> changedData);
}
