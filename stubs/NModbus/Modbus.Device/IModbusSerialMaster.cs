// Stand-in for Modbus.Device.IModbusSerialMaster (NModbus): a Modbus master on a serial line (only what the parts call).
namespace Modbus.Device
{
    public interface IModbusSerialMaster
    {
        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value);

        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data);
    }
}
