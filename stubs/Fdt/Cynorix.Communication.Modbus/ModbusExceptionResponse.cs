// Stand-in for Cynorix.Communication.Modbus.ModbusExceptionResponse, the FDT 2 Modbus annex's exception answer of a slave (function code with the high bit set).
namespace Cynorix.Communication.Modbus
{
    public class ModbusExceptionResponse : ModbusTransactionResponse
    {
        public ModbusServiceEnum ModbusService { get; set; }
    }
}
