namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// This enum is used to describe a <see cref="ModbusMapping"/> area.
    /// </summary>
    public enum ModbusFunction
    {
        /// <summary>
        /// Use for reading and writing data.
        /// </summary>
        HoldingRegister,

        /// <summary>
        /// Use for reading only identification data.
        /// </summary>
        InputRegister,

        /// <summary>
        /// The name some mappings give <see cref="HoldingRegister"/>.
        /// </summary>
        ReadHoldingRegistersRead = HoldingRegister,

        /// <summary>
        /// The name some mappings give <see cref="InputRegister"/>.
        /// </summary>
        ReadInputRegistersRead = InputRegister
    };
}
