using Cynorix.Communication;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// SystemBus specific TransactionResponse (base type).
    /// </summary>
    public abstract class SystemBusTransactionResponse : TransactionResponse
    {
    }
}
