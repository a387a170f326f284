// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>Function 3: read holding registers.</summary>
    public class ModbusReadHoldingRegistersRequest : ModbusTransactionRequest
    {
        public override byte FunctionCode => 3;

        public ushort StartAddress { get; set; }

        public ushort Quantity { get; set; }
    }
}
