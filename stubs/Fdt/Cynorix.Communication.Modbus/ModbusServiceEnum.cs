// Stand-in for Cynorix.Communication.Modbus.ModbusServiceEnum, the FDT 2 Modbus annex's Modbus services (values are the function codes) (only what the parts call).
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
        ReadExceptionStatus = 7,
        Diagnostics = 8,
        GetCommEventCounter = 11,
        GetCommEventLog = 12,
        WriteMultipleCoils = 15,
        WriteMultipleRegisters = 16,
        ReportServerId = 17,
        ReadFileRecordRequest = 20,
        WriteFileRecordRequest = 21,
        MaskWriteRegister = 22,
        ReadWriteMultipleRegisters = 23,
        ReadFifoQueue = 24,
        EncapsulatedInterfaceTransport = 43
    }
}
