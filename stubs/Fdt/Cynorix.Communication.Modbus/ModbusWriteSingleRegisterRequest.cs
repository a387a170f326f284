// Stand-in for Cynorix.Communication.Modbus.ModbusWriteSingleRegisterRequest, the FDT 2 Modbus annex's Write Single Register request (function 6).
namespace Cynorix.Communication.Modbus
{
    public class ModbusWriteSingleRegisterRequest : ModbusTransactionRequest
    {
        public ModbusWriteSingleRegisterRequest(ushort outputAddress, ushort registerValue)
        {
            OutputAddress = outputAddress;
            RegisterValue = registerValue;
        }

        public ushort OutputAddress { get; private set; }

        public ushort RegisterValue { get; private set; }
    }
}
