// Stand-in for Cynorix.Communication.Modbus.ModbusReadInputRegistersRequest, the FDT 2 Modbus annex's Read Input Registers request (function 4).
namespace Cynorix.Communication.Modbus
{
    public class ModbusReadInputRegistersRequest : ModbusTransactionRequest
    {
        public ModbusReadInputRegistersRequest(ushort startAddress, ushort quantity)
        {
            StartAddress = startAddress;
            Quantity = quantity;
        }

        public ushort StartAddress { get; private set; }

        public ushort Quantity { get; private set; }
    }
}
