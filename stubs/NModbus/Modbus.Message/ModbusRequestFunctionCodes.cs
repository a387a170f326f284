// Stand-in for Modbus.Message.ModbusRequestFunctionCodes: the request function codes as bytes (only what the parts call).
namespace Modbus.Message
{
    public static class ModbusRequestFunctionCodes
    {
        public const byte ReadHoldingRegisters = 3;
        public const byte ReadInputRegisters = 4;
        public const byte EncapsulatedInterfaceTransport = 43;
    }
}
