// Stand-in for Cynorix.Communication.Modbus.ModbusWriteSingleCoilResponse, the FDT 2 Modbus annex's answer to a Write Single Coil request.
namespace Cynorix.Communication.Modbus
{
    public class ModbusWriteSingleCoilResponse : ModbusTransactionResponse
    {
    }
}
