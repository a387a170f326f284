// Stand-in for the FDT 2 standard's Fdt.Frame.Ui.IProgressUi interface.
using Fdt;

namespace Fdt.Frame.Ui
{
    public interface IProgressUi
    {
        void UpdateProgress(ProgressInfo progressInfo);
    }
}
