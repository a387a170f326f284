// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{

    /// <summary>Base of the Modbus responses.</summary>
    public abstract class ModbusTransactionResponse : TransactionResponse
    {
        public abstract byte FunctionCode { get; }
    }
}
