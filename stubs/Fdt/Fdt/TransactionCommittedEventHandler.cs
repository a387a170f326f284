// Stand-in for the FDT 2 standard's TransactionCommittedEventHandler delegate.
using Fdt.Frame.Storage;

namespace Fdt
{
    public delegate void TransactionCommittedEventHandler(FdtList<DataSubsetInfo> subsetsChanged);
}
