// Stand-in for Modbus.Message.ModbusMessageFactory (NModbus): builds a message of a given type from a received frame (only what the parts call).
namespace Modbus.Message
{
    public static class ModbusMessageFactory
    {
        public static T CreateModbusMessage<T>(byte[] frame)
            where T : IModbusMessage, new()
        {
            var message = new T();
            message.Initialize(frame);
            return message;
        }
    }
}
