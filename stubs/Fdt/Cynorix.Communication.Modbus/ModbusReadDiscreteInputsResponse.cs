// Stand-in for Cynorix.Communication.Modbus.ModbusReadDiscreteInputsResponse, the FDT 2 Modbus annex's answer to a Read Discrete Inputs request.
using System.Collections;

namespace Cynorix.Communication.Modbus
{
    public class ModbusReadDiscreteInputsResponse : ModbusTransactionResponse
    {
        public BitArray DiscreteInputsStatus { get; set; }
    }
}
