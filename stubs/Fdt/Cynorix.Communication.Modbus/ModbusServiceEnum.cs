// Stand-in for Cynorix.Communication.Modbus.ModbusServiceEnum, the FDT 2 Modbus annex's Modbus services (function codes).
namespace Cynorix.Communication.Modbus
{
    public enum ModbusServiceEnum
    {
        ReadCoils = 1,
        ReadDiscreteInputs = 2,
        ReadHoldingRegisters = 3,
        ReadInputRegisters = 4,
        WriteSingleCoil = 5,
        WriteSingleRegister = 6,
        WriteMultipleCoils = 15,
        WriteMultipleRegisters = 16,
        MaskWriteRegister = 22
    }
}
