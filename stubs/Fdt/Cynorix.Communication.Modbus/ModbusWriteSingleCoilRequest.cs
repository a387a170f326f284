// Stand-in for Cynorix.Communication.Modbus.ModbusWriteSingleCoilRequest, the FDT 2 Modbus annex's Write Single Coil request (function 5).
namespace Cynorix.Communication.Modbus
{
    public class ModbusWriteSingleCoilRequest : ModbusTransactionRequest
    {
        public ModbusWriteSingleCoilRequest(ushort outputAddress, bool outputValue)
        {
            OutputAddress = outputAddress;
            OutputValue = outputValue;
        }

        public ushort OutputAddress { get; private set; }

        public bool OutputValue { get; private set; }
    }
}
