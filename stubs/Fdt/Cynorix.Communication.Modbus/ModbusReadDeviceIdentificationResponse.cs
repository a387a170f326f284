// Stand-in for Cynorix.Communication.Modbus.ModbusReadDeviceIdentificationResponse, the FDT 2 Modbus annex's
// answer to a Read Device Identification request.
using Cynorix.Communication;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    public class ModbusReadDeviceIdentificationResponse : ModbusTransactionResponse
    {
        public byte ReadDeviceIdCode { get; set; }

        public FdtList<ModbusIdentificationObject> ModbusIdentificationObjects { get; set; }
    }
}
