// Stand-in for Cynorix.Communication.Modbus.ModbusTransactionResponse, the FDT 2 Modbus annex's base of a Modbus transaction response (only what the parts call).
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public abstract class ModbusTransactionResponse : TransactionResponse
    {
        public abstract byte FunctionCode { get; }
    }
}
