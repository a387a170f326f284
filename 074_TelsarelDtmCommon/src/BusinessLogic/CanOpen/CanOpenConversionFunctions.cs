namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen
{
    /// <summary>
    ///     Provides methods to convert raw data bytes into concrete data types and
    ///     concrete data types into raw data bytes.
    /// </summary>
    public static class CanOpenConversionFunctions
    {
        /// <summary>
        ///     Converts an array of bytes to a String type value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static string ConvertToString(byte[] rawdata)
        {
            return CanOpenConverter.ConvertToString(rawdata);
        }

        /// <summary>
        ///     Converts a String type value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <param name="length">Length in bytes of the target.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromString(string value, uint length)
        {
            return CanOpenConverter.ConvertFromString(value, length);
        }

        /// <summary>
        ///     Converts an array of bytes to an Unsigned 16-bit Integer value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static uint ConvertToUInt16(byte[] rawdata)
        {
            // There is no padding here, so rawdata must hold at least 2 bytes or BitConverter
            // throws.
            return CanOpenConverter.ConvertToUInt16(rawdata);
        }

        /// <summary>
        ///     Converts an Unsigned 16-bit integer value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <param name="length">Length in bytes of the target [not used].</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromUInt16(uint value, uint length)
        {
            // The value is cast to ushort without a range check, so only its low 16 bits are sent.
            // For example, 0x12345 becomes 0x2345.
            return CanOpenConverter.ConvertFromUInt16((ushort)value);
        }

        /// <summary>
        ///     Converts an array of bytes to an Unsigned 32-bit Integer value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static uint ConvertToUInt32(byte[] rawdata)
        {
            return CanOpenConverter.ConvertToUInt32(rawdata);
        }

        /// <summary>
        ///     Converts an Unsigned 32-bit integer value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <param name="length">Length in bytes of the target [not used].</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromUInt32(uint value, uint length)
        {
            return CanOpenConverter.ConvertFromUInt32(value);
        }

        /// <summary>
        ///     Converts an array of bytes to an Enum type value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static int ConvertToEnum(byte[] rawdata)
        {
            // Shorter input is zero-padded to 4 bytes. For example, {0x05} reads as 5.
            return CanOpenConverter.ConvertToEnum(rawdata);
        }

        /// <summary>
        ///     Converts an Enum type value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <param name="length">Length in bytes of the target [not used].</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromEnum(int value, uint length)
        {
            // Only the lowest byte is sent, so enum values above 255 lose their upper bytes.
            return CanOpenConverter.ConvertFromEnum(value);
        }

        /// <summary>
        ///     Converts an array of bytes to an Signed 16-bit Integer value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static int ConvertToInt16(byte[] rawdata)
        {
            return CanOpenConverter.ConvertToInt16(rawdata);
        }

        /// <summary>
        ///     Converts an Signed 16-bit Integer type value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <param name="length">Length in bytes of the target [not used].</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromInt16(int value, uint length)
        {
            // The value is cast to short without a range check. For example, 40000 becomes -25536.
            return CanOpenConverter.ConvertFromInt16((short)value);
        }

        /// <summary>
        ///     Converts an array of bytes to an Boolean type value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static bool ConvertToBoolean(byte[] rawdata)
        {
            return CanOpenConverter.ConvertToBoolean(rawdata);
        }

        /// <summary>
        ///     Converts Boolean type value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <param name="length">Length in bytes of the target [not used].</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromBoolean(bool value, uint length)
        {
            return CanOpenConverter.ConvertFromBoolean(value);
        }

        /// <summary>
        ///     Converts an array of bytes to an Unsigned 8-bit Integer type value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte ConvertToUInt8(byte[] rawdata)
        {
            return CanOpenConverter.ConvertToUInt8(rawdata);
        }

        /// <summary>
        /// Converts an Unsigned 8-bit integer value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <param name="length">Length in bytes of the target [not used].</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromUInt8(byte value, uint length)
        {
            return CanOpenConverter.ConvertFromUInt8(value);
        }
    }
}
