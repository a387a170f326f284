// Stand-in for the FDT 2 standard's DtmUiEventOccuredEventHandler delegate.
using Fdt;

namespace Cynorix.Dtm
{
    public delegate void DtmUiEventOccuredEventHandler(FdtList<DtmEventMessage> eventMessages);
}
