// Stand-in for Cynorix.Communication.Modbus.ModbusReadHoldingRegistersRequest, the FDT 2 Modbus annex's Read Holding Registers request (function 3).
namespace Cynorix.Communication.Modbus
{
    public class ModbusReadHoldingRegistersRequest : ModbusTransactionRequest
    {
        public ModbusReadHoldingRegistersRequest(ushort startAddress, ushort quantity)
        {
            StartAddress = startAddress;
            Quantity = quantity;
        }

        public ushort StartAddress { get; private set; }

        public ushort Quantity { get; private set; }
    }
}
