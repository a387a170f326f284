// Stand-in for Cynorix.Communication.Modbus.ModbusWriteMultipleRegistersRequest, the FDT 2 Modbus annex's Write Multiple Registers request (function 16).
namespace Cynorix.Communication.Modbus
{
    public class ModbusWriteMultipleRegistersRequest : ModbusTransactionRequest
    {
        public ModbusWriteMultipleRegistersRequest(ushort outputAddress, ushort[] registerValues)
        {
            OutputAddress = outputAddress;
            RegisterValues = registerValues;
        }

        public ushort OutputAddress { get; private set; }

        public ushort[] RegisterValues { get; private set; }
    }
}
