// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>Function 43 / MEI 14: read device identification.</summary>
    public class ModbusReadDeviceIdentificationRequest : ModbusTransactionRequest
    {
        public override byte FunctionCode => 43;

        public byte ReadDeviceIdCode { get; set; }

        public byte ObjectId { get; set; }
    }
}
