// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.IStandardActions interface.
using Fdt;

namespace Cynorix.Dtm.Ui
{
    public interface IStandardActions
    {
        event StandardActionItemSetChangedHandler StandardActionItemSetChanged;
        FdtList<StandardActionItem> ActionItemSet { get; }
        void InvokeStandardAction(StandardActionId action);
    }
}
