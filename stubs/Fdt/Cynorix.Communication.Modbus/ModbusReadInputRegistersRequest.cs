// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>Function 4: read input registers.</summary>
    public class ModbusReadInputRegistersRequest : ModbusTransactionRequest
    {
        public override byte FunctionCode => 4;

        public ushort StartAddress { get; set; }

        public ushort Quantity { get; set; }
    }
}
