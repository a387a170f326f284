// Stand-in for Cynorix.Communication.Modbus.ModbusWriteSingleRegisterResponse, the FDT 2 Modbus annex's answer to a Write Single Register request.
namespace Cynorix.Communication.Modbus
{
    public class ModbusWriteSingleRegisterResponse : ModbusTransactionResponse
    {
    }
}
