// Stand-in for the FDT 2 standard's CancelEventHandler delegate.
namespace Fdt.Frame.Ui
{
    public delegate bool CancelEventHandler();
}
