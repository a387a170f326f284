// Stand-in for Cynorix.Communication.Modbus.ModbusTransactionRequest, the FDT 2 Modbus annex's base of a Modbus transaction request (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public abstract class ModbusTransactionRequest : TransactionRequest
    {
    }
}
