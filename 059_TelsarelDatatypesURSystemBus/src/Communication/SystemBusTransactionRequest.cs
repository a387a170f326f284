using Cynorix.Communication;

namespace Telsarel.Datatypes.URSystemBus.Communication
{
    /// <summary>
    /// SystemBus specific TransactionRequest (base type).
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public abstract class SystemBusTransactionRequest : TransactionRequest
    {
    }
}
