// Stand-in for the FDT 2 standard's TransactionClosedEventHandler delegate.
namespace Fdt
{
    public delegate void TransactionClosedEventHandler();
}
