// Stand-in for Fdt.TransactionClosedEventHandler, the FDT 2 handler told when a dataset transaction is closed (only what the parts call).
using System;

namespace Fdt
{
    public delegate void TransactionClosedEventHandler(Guid dtmSystemTag);
}
