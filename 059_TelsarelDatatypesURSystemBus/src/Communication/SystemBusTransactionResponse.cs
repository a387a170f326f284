using Cynorix.Communication;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// SystemBus specific TransactionResponse (base type).
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public abstract class SystemBusTransactionResponse : TransactionResponse
    {
    }
}
