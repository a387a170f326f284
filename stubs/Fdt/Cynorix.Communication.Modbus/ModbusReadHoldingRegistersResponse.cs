// Stand-in for Cynorix.Communication.Modbus.ModbusReadHoldingRegistersResponse, the FDT 2 Modbus annex's answer to a Read Holding Registers request.
namespace Cynorix.Communication.Modbus
{
    public class ModbusReadHoldingRegistersResponse : ModbusTransactionResponse
    {
        public ushort[] RegisterValues { get; set; }
    }
}
