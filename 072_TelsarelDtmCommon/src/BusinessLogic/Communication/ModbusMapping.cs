namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    using System.Linq;
    using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;

    /// <summary>
    /// Modbus Mapping.
    /// </summary>
    /// <typeparam name="T">The type of the mapping.</typeparam>
    public class ModbusMapping<T> : ModbusMapping
    {
        /// <summary>
        /// Gets or sets the function to convert register values to the .Net datatype.
        /// </summary>
        public ConvertToTargetType<T> ConvertToTargetType { get; set; }

        /// <summary>
        /// Gets or sets the function to convert .Net datatype to register values.
        /// </summary>
        public ConvertFromTargetType<T> ConvertFromTargetType { get; set; }
    }

    /// <summary>
    /// Mapping from a complex object to HoldingRegisters.
    /// </summary>
    public class ModbusMapping
    {
        /// <summary>
        /// Gets or sets the Name of the parameter, which is mapped to the HoldingRegister.
        /// </summary>
        public string ParameterId { get; set; }

        /// <summary>
        /// Gets or sets the HoldingRegister.
        /// </summary>
        public ushort StartAddress { get; set; }

        /// <summary>
        /// Gets or sets the bit position within the HoldingRegister.
        /// </summary>
        public uint StartBitPosition { get; set; }

        /// <summary>
        /// Gets or sets the number of bits, which should be mapped.
        /// </summary>
        public uint NumberOfBits { get; set; }

        /// <summary>
        /// Gets or sets modbus function.
        /// </summary>
        public ModbusFunction ModbusFunction { get; set; }
    }
}
