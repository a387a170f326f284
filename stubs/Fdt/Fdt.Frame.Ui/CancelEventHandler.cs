// Stands in for the FDT 2 standard's Fdt.Frame.Ui.CancelEventHandler: asks a running operation to stop; true when it accepts.
namespace Fdt.Frame.Ui
{
    public delegate bool CancelEventHandler();
}
