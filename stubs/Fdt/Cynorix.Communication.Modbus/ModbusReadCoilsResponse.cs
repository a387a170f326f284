// Stand-in for Cynorix.Communication.Modbus.ModbusReadCoilsResponse, the FDT 2 Modbus annex's answer to a Read Coils request.
using System.Collections;

namespace Cynorix.Communication.Modbus
{
    public class ModbusReadCoilsResponse : ModbusTransactionResponse
    {
        public BitArray MultipleCoilValues { get; set; }
    }
}
