// Stand-in for Cynorix.Communication.Modbus.ModbusMaskWriteRegisterRequest, the FDT 2 Modbus annex's Mask Write Register request (function 22).
namespace Cynorix.Communication.Modbus
{
    public class ModbusMaskWriteRegisterRequest : ModbusTransactionRequest
    {
        public ModbusMaskWriteRegisterRequest(ushort referenceAddress, ushort andMask, ushort orMask)
        {
            ReferenceAddress = referenceAddress;
            AndMask = andMask;
            OrMask = orMask;
        }

        public ushort ReferenceAddress { get; private set; }

        public ushort AndMask { get; private set; }

        public ushort OrMask { get; private set; }
    }
}
