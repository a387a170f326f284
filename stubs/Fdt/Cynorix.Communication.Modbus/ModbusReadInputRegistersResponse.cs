// Stand-in for Cynorix.Communication.Modbus.ModbusReadInputRegistersResponse, the FDT 2 Modbus annex's answer to a Read Input Registers request.
namespace Cynorix.Communication.Modbus
{
    public class ModbusReadInputRegistersResponse : ModbusTransactionResponse
    {
        public ushort[] RegisterValues { get; set; }
    }
}
