// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>Function 3 answer: the registers read.</summary>
    public class ModbusReadHoldingRegistersResponse : ModbusTransactionResponse
    {
        public override byte FunctionCode => 3;

        public ushort[] RegisterValues { get; set; }
    }
}
