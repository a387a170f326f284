// Stand-in for Cynorix.Communication.Modbus.ModbusReadDeviceIdentificationRequest, the FDT 2 Modbus annex's
// Read Device Identification request (function 43/14).
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{
    public class ModbusReadDeviceIdentificationRequest : ModbusTransactionRequest
    {
        public ModbusReadDeviceIdentificationRequest(byte readDeviceIdCode, byte objectId)
        {
            ReadDeviceIdCode = readDeviceIdCode;
            ObjectId = objectId;
        }

        public byte ReadDeviceIdCode { get; private set; }

        public byte ObjectId { get; private set; }
    }
}
