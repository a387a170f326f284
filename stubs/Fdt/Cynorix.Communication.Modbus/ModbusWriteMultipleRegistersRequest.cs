// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>Function 16: write several registers.</summary>
    public class ModbusWriteMultipleRegistersRequest : ModbusTransactionRequest
    {
        public override byte FunctionCode => 16;

        public ushort OutputAddress { get; set; }

        public ushort[] RegisterValues { get; set; }
    }
}
