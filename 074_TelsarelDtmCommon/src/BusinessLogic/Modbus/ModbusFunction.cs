namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
    /// <summary>
    /// Modbus function enumeration
    /// </summary>
    public enum ModbusFunction
    {
        /// <summary>
        /// Modbus Holding register
        /// </summary>
        HoldingRegister = 0,

        /// <summary>
        /// Modbus input registers
        /// </summary>
        InputRegister = 1,
    }
}
