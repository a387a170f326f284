// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>Function 6: write one register.</summary>
    public class ModbusWriteSingleRegisterRequest : ModbusTransactionRequest
    {
        public override byte FunctionCode => 6;

        public ushort OutputAddress { get; set; }

        public ushort SingleRegister { get; set; }
    }
}
