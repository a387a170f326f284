// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>Function 16 answer: the start address and how many registers were written.</summary>
    public class ModbusWriteMultipleRegistersResponse : ModbusTransactionResponse
    {
        public override byte FunctionCode => 16;

        public ushort OutputAddress { get; set; }

        public ushort Quantity { get; set; }
    }
}
