namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// The error codes.
    /// </summary>
    public class ModbusCommunicationErrorCode
    {
        /// <summary>
        /// The delegate don't support the function.
        /// </summary>
        public static readonly byte InvalidFunctionCode = 0x01;

        /// <summary>
        /// Invalid data address.
        /// </summary>
        public static readonly byte InvalidDataAddress = 0x02;

        /// <summary>
        /// Invalid data value.
        /// </summary>
        public static readonly byte InvalidDataValue = 0x03;

        /// <summary>
        /// Slave device failure.
        /// </summary>
        public static readonly byte SlaveDeviceFailure = 0x04;

        /// <summary>
        /// Other error.
        /// </summary>
        public static readonly byte OtherError = 0xFF;
    }
}
