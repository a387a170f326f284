// Stand-in for Cynorix.Communication.Modbus.ModbusMaskWriteRegisterResponse, the FDT 2 Modbus annex's answer to a Mask Write Register request.
namespace Cynorix.Communication.Modbus
{
    public class ModbusMaskWriteRegisterResponse : ModbusTransactionResponse
    {
    }
}
