// Stand-in for Cynorix.Communication.Modbus.ModbusReadDiscreteInputsRequest, the FDT 2 Modbus annex's Read Discrete Inputs request (function 2).
namespace Cynorix.Communication.Modbus
{
    public class ModbusReadDiscreteInputsRequest : ModbusTransactionRequest
    {
        public ModbusReadDiscreteInputsRequest(ushort startAddress, ushort quantity)
        {
            StartAddress = startAddress;
            Quantity = quantity;
        }

        public ushort StartAddress { get; private set; }

        public ushort Quantity { get; private set; }
    }
}
