// Stand-in for Cynorix.Communication.Modbus.ModbusReadCoilsRequest, the FDT 2 Modbus annex's Read Coils request (function 1).
namespace Cynorix.Communication.Modbus
{
    public class ModbusReadCoilsRequest : ModbusTransactionRequest
    {
        public ModbusReadCoilsRequest(ushort startAddress, ushort quantity)
        {
            StartAddress = startAddress;
            Quantity = quantity;
        }

        public ushort StartAddress { get; private set; }

        public ushort Quantity { get; private set; }
    }
}
