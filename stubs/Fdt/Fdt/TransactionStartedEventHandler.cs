// Stand-in for Fdt.TransactionStartedEventHandler, the FDT 2 handler told when a dataset transaction is started (only what the parts call).
using System;

namespace Fdt
{
    public delegate void TransactionStartedEventHandler(Guid dtmSystemTag);
}
