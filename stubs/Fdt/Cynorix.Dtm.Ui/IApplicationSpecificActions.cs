// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IApplicationSpecificActions interface.
using Fdt;

namespace Cynorix.Dtm.Ui
{
    public interface IApplicationSpecificActions
    {
        event ApplicationSpecificActionHandler ApplicationSpecificActionItemSetChanged;
        FdtList<ApplicationSpecificActionItem> ApplicationSpecificActionItemSet { get; }
        void InvokeApplicationSpecificAction(int actionId);
    }
}
