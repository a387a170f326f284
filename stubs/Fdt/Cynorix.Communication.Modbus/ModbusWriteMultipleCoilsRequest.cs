// Stand-in for Cynorix.Communication.Modbus.ModbusWriteMultipleCoilsRequest, the FDT 2 Modbus annex's Write Multiple Coils request (function 15).
using System.Collections;

namespace Cynorix.Communication.Modbus
{
    public class ModbusWriteMultipleCoilsRequest : ModbusTransactionRequest
    {
        public ModbusWriteMultipleCoilsRequest(ushort outputAddress, BitArray multipleCoilValues)
        {
            OutputAddress = outputAddress;
            MultipleCoilValues = multipleCoilValues;
        }

        public ushort OutputAddress { get; private set; }

        public BitArray MultipleCoilValues { get; private set; }
    }
}
