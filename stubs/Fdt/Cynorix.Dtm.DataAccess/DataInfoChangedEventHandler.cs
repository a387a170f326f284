// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>Raised when data items of a DTM changed.</summary>
    public delegate void DataInfoChangedEventHandler(Guid dtmSystemTag, FdtList<IdReference> changedData);
}
