// Stand-in for the FDT 2 standard's ProcessImageChangedEventHandler delegate.
using System;
using Fdt;

namespace Cynorix.Dtm.ProcessImage
{
    public delegate void ProcessImageChangedEventHandler(Guid dtmSystemTag, string masterId, FdtList<IdReference> changedProcessImageItems);
}
