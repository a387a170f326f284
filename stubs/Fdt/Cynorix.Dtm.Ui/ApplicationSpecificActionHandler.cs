// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.ApplicationSpecificActionHandler type.
using Fdt;

namespace Cynorix.Dtm.Ui
{
    public delegate void ApplicationSpecificActionHandler(FdtList<ApplicationSpecificActionItem> newActionItemSet);
}
