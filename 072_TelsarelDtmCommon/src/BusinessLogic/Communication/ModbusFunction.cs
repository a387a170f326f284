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
        InputRegister
    };
}
