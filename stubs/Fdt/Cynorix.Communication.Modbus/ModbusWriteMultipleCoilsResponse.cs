// Stand-in for Cynorix.Communication.Modbus.ModbusWriteMultipleCoilsResponse, the FDT 2 Modbus annex's answer to a Write Multiple Coils request.
namespace Cynorix.Communication.Modbus
{
    public class ModbusWriteMultipleCoilsResponse : ModbusTransactionResponse
    {
    }
}
