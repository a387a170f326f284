// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.StandardActionItemSetChangedHandler type.
using Fdt;

namespace Cynorix.Dtm.Ui
{
    public delegate void StandardActionItemSetChangedHandler(FdtList<StandardActionItem> newActionItemSet);
}
