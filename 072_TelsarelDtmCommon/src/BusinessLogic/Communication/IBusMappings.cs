using System.Collections.Generic;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// This interface describes the definitions of interactions with devices via field buses.
    /// </summary>
    public interface IBusMappings
    {
        /// <summary>
        /// Gets a value indicating whether modbus mask register support is given by Device.
        /// </summary>
        bool ModbusWriteMaskRegisterIsSupported { get; }

        /// <summary>
        /// Gets a <see cref="IDictionary{TKey,TValue}"/> with the description what parameter are mapped to the device and with which instruction.
        /// </summary>
        IDictionary<string, ModbusMapping> ModbusMappings { get; }

        /// <summary>
        /// Gets a <see cref="IDictionary{TKey,TValue}"/> with the description what parameter are mapped to the device and with which instruction.
        /// </summary>
        /// <remarks>May be implemented later</remarks>
        IDictionary<string, CanOpenMapping>? CanOpenMappings { get; }
    }
}
