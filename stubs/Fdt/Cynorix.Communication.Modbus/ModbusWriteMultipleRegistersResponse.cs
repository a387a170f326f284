// Stand-in for Cynorix.Communication.Modbus.ModbusWriteMultipleRegistersResponse, the FDT 2 Modbus annex's answer to a Write Multiple Registers request.
namespace Cynorix.Communication.Modbus
{
    public class ModbusWriteMultipleRegistersResponse : ModbusTransactionResponse
    {
    }
}
