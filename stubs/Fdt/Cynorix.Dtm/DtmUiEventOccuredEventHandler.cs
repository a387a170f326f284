// Stand-in for Cynorix.Dtm.DtmUiEventOccuredEventHandler, the FDT 2 standard's handler of DTM-specific events sent to a DTM user interface.
using Fdt;

namespace Cynorix.Dtm
{
    public delegate void DtmUiEventOccuredEventHandler(FdtList<DtmEventMessage> eventMessages);
}
