// Stand-in for Fdt.TransactionCommittedEventHandler, the FDT 2 handler told when a dataset transaction is committed (only what the parts call).
using System;

namespace Fdt
{
    public delegate void TransactionCommittedEventHandler(Guid dtmSystemTag);
}
