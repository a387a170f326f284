/*
 * Exposes string-keyed bus mappings for CANopen and for Modbus, and whether writing with a mask
 * register is supported on Modbus.
 */
using System.Collections.Generic;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;
using Telsarel.Dtm.Common.BusinessLogic.Modbus;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public interface IBusMappings
    {
        IDictionary<string, CanOpenMapping> CanOpenMappings { get; }

        IDictionary<string, ModbusMapping> ModbusMappings { get; }

        bool ModbusWriteMaskRegisterIsSupported { get; }
    }
}
