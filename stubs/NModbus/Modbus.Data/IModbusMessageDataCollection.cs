// Stand-in for Modbus.Data.IModbusMessageDataCollection (NModbus): the data part of a Modbus message as bytes on the wire (only what the parts call).
namespace Modbus.Data
{
    public interface IModbusMessageDataCollection
    {
        byte[] NetworkBytes { get; }

        byte ByteCount { get; }
    }
}
