// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Modbus
{
    /// <summary>Function 6 answer: the register address and value echoed.</summary>
    public class ModbusWriteSingleRegisterResponse : ModbusTransactionResponse
    {
        public override byte FunctionCode => 6;

        public ushort OutputAddress { get; set; }

        public ushort SingleRegister { get; set; }
    }
}
