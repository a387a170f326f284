using Cynorix.Communication;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// SystemBus specific TransactionRequest (base type).
    /// </summary>
    public abstract class SystemBusTransactionRequest : TransactionRequest
    {
    }
}
