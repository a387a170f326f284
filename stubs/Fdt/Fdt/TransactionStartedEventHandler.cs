// Stand-in for the FDT 2 standard's TransactionStartedEventHandler delegate.
namespace Fdt
{
    public delegate void TransactionStartedEventHandler();
}
