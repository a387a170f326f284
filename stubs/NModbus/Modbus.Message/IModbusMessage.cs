// Stand-in for Modbus.Message.IModbusMessage (NModbus): a Modbus message (only what the parts call).
namespace Modbus.Message
{
    public interface IModbusMessage
    {
        byte SlaveAddress { get; set; }

        byte FunctionCode { get; set; }

        byte[] ProtocolDataUnit { get; }

        byte[] MessageFrame { get; }

        void Initialize(byte[] frame);
    }
}
