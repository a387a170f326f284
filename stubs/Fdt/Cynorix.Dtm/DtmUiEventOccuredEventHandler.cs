// Stand-in for Cynorix.Dtm.DtmUiEventOccuredEventHandler, the FDT 2 handler of DTM-specific events a DTM sends to its UIs (only what the parts call).
using Fdt;

namespace Cynorix.Dtm
{
    public delegate void DtmUiEventOccuredEventHandler(FdtList<DtmEventMessage> eventMessages);
}
