// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{

    /// <summary>Base of the Modbus requests (one PDU each).</summary>
    public abstract class ModbusTransactionRequest : TransactionRequest
    {
        /// <summary>The Modbus function code of the request.</summary>
        public abstract byte FunctionCode { get; }
    }
}
