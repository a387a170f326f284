/*
 * Describes where one parameter lives in Modbus register space, giving its start address, bit
 * offset, bit width and function. The generic subclass adds the delegate pair that converts raw
 * registers to and from T.
 */
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public abstract class ModbusMapping
    {
        public string ParameterId { get; set; }
        public ushort StartAddress { get; set; }
        public uint StartBitPosition { get; set; }
        public uint NumberOfBits { get; set; }
        public ModbusFunction ModbusFunction { get; set; }
    }

    public class
        ModbusMapping<T> : ModbusMapping
    {
        public ConvertToTargetType<T> ConvertToTargetType { get; set; }
        public ConvertFromTargetType<T> ConvertFromTargetType { get; set; }
    }
}
