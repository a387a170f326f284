// Stand-in for Cynorix.Communication.Modbus.ModbusTransactionRequest, a class of the FDT 2 standard (only what the parts call).
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{
    public abstract class ModbusTransactionRequest : TransactionRequest
    {
    }
}
