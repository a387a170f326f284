/*
 * Records where a device parameter sits in the Modbus register space: function, start address and
 * bit range. The generic subclass adds the delegates that convert the parameter's value to and
 * from registers.
 */
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
    public abstract class ModbusMapping
    {
        public ModbusFunction ModbusFunction { get; set; }
        public string ParameterId { get; set; }
        public uint StartBitPosition { get; set; }
        public uint NumberOfBits { get; set; }
        public ushort StartAddress { get; set; }
    }

    public class ModbusMapping<T> : ModbusMapping
    {
        public ConvertFromTargetType<T> ConvertFromTargetType { get; set; }
        public ConvertToTargetType<T> ConvertToTargetType { get; set; }
    }
}
