// Stand-in for Modbus.Message.ModbusFunctionCodes: the Modbus function codes NModbus names (only what the parts call).
namespace Modbus.Message
{
    public enum ModbusFunctionCodes : byte
    {
        ReadHoldingRegisters = 3,
        ReadInputRegisters = 4,
        WriteSingleRegister = 6,
        WriteMultipleRegisters = 16,
        ReadWriteMultipleRegisters = 23,
        EncapsulatedInterfaceTransport = 43,
    }
}
