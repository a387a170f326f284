// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;

namespace Cynorix.Communication.Modbus
{

    /// <summary>Function 43 / MEI 14 answer: the identification objects read.</summary>
    public class ModbusReadDeviceIdentificationResponse : ModbusTransactionResponse
    {
        public override byte FunctionCode => 43;

        public List<ModbusIdentificationObject> ModbusIdentificationObjects { get; set; } = new List<ModbusIdentificationObject>();
    }
}
