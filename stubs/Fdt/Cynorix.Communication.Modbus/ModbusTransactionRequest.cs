// Stand-in for Cynorix.Communication.Modbus.ModbusTransactionRequest, the FDT 2 Modbus annex's base of a Modbus transaction request (only what the parts call).
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public abstract class ModbusTransactionRequest : TransactionRequest
    {
        /// <summary>The Modbus function code of the request.</summary>
        public abstract byte FunctionCode { get; }
    }
}
