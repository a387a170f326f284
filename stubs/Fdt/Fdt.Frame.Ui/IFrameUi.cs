// Stand-in for the FDT 2 standard's Fdt.Frame.Ui.IFrameUi interface.
namespace Fdt.Frame.Ui
{
    public interface IFrameUi
    {
    }
}
