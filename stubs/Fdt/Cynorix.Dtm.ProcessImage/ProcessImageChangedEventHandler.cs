// Stand-in for Cynorix.Dtm.ProcessImage.ProcessImageChangedEventHandler, the FDT 2 standard's notice of a changed process image.
using System;
using Fdt;

namespace Cynorix.Dtm.ProcessImage
{
    public delegate void ProcessImageChangedEventHandler(Guid dtmSystemTag, string masterId, FdtList<IdReference> changedProcessImageItems);
}
