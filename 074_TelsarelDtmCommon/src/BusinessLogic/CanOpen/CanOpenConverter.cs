namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    ///     Provides methods to convert raw data bytes into concrete data types and
    ///     concrete data types into raw data bytes.
    /// </summary>
    public static class CanOpenConverter
    {
        /// <summary>
        ///     Converts an array of bytes to a String type value.
        /// </summary>
        /// <param name="rawData">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static string ConvertToString(byte[] rawData)
        {
            // Trailing NUL padding is removed. For example, "AB\0\0" becomes "AB". A null array
            // throws.
            return Encoding.ASCII.GetString(rawData).TrimEnd('\0');
        }

        /// <summary>
        ///     Converts a String type value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <param name="length">Length in bytes of the target.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromString(string value, uint length)
        {
            // Characters outside ASCII encode as '?'. The output is always exactly length bytes:
            // longer text is cut, and shorter text is padded with 0.
            byte[] sourceValueBytes = System.Text.Encoding.ASCII.GetBytes(value);
            byte[] targetValueBytes = new byte[length];

            Buffer.BlockCopy(sourceValueBytes, 0, targetValueBytes, 0, sourceValueBytes.Length > length ? (int)length : sourceValueBytes.Length);

            return targetValueBytes;
        }

        /// <summary>
        ///     Converts an array of bytes to an Unsigned 32-bit Integer value.
        /// </summary>
        /// <param name="rawData">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static uint ConvertToUInt32(byte[] rawData)
        {
            // The input is padded with zeros at the high end to reach 4 bytes. For example, {0x34,
            // 0x12} gives 0x1234, read little-endian on little-endian hosts. Input longer than 4
            // bytes uses only its first 4 bytes.
            var filledByteArray = FillByteArray(rawData).ToArray();
            return BitConverter.ToUInt32(filledByteArray, 0);
        }

        /// <summary>
        ///     Converts an Unsigned 32-bit integer value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromUInt32(uint value)
        {
            return BitConverter.GetBytes(value);
        }

        /// <summary>
        ///     Converts an array of bytes to an Signed 16-bit Integer value.
        /// </summary>
        /// <param name="rawData">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static short ConvertToInt16(byte[] rawData)
        {
            // The input is padded to 4 bytes, and only the first 2 are read. For example, {0xFF}
            // gives 255 and not -1, because the sign is not extended.
            var filledByteArray = FillByteArray(rawData).ToArray();
            return BitConverter.ToInt16(filledByteArray, 0);
        }

        /// <summary>
        ///     Converts an Signed 16-bit Integer type value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromInt16(short value)
        {
            return BitConverter.GetBytes(value);
        }

        /// <summary>
        ///     Converts an array of bytes to an Unsigned 16-bit Integer value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static ushort ConvertToUInt16(byte[] rawdata)
        {
            // This is the only 16-bit read without padding. Fewer than 2 bytes throws
            // ArgumentException.
            return BitConverter.ToUInt16(rawdata, 0);
        }

        /// <summary>
        ///     Converts an Unsigned 16-bit integer value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromUInt16(ushort value)
        {
            return BitConverter.GetBytes(value);
        }

        /// <summary>
        ///     Converts an Enum type value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromEnum(int value)
        {
            // Preserve the first byte to shorteen the enum value.
            var firstByte = BitConverter.GetBytes(value).First();
            return new[] { firstByte };
        }

        /// <summary>
        ///     Converts an array of bytes to an Enum type value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static int ConvertToEnum(byte[] rawdata)
        {
            return ConvertToInt32(rawdata);
        }

        /// <summary>
        ///     Converts an array of bytes to an Boolean type value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static bool ConvertToBoolean(byte[] rawdata)
        {
            // Any non-zero first byte means true. An empty array throws IndexOutOfRangeException.
            return Convert.ToBoolean(rawdata[0]);
        }

        /// <summary>
        ///     Converts Boolean type value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromBoolean(bool value)
        {
            // BitConverter encodes true as 1, so the result is a single byte, either 0 or 1.
            var byteValue = BitConverter.GetBytes(value);
            return new[] { byteValue[0] };
        }

        /// <summary>
        ///     Converts an array of bytes to an Unsigned 8-bit Integer type value.
        /// </summary>
        /// <param name="rawdata">The source raw data.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte ConvertToUInt8(byte[] rawdata)
        {
            // An empty response reads as 0 instead of throwing.
            if (rawdata.Length == 0)
            {
                return 0;
            }

            return rawdata[0];
        }

        /// <summary>
        /// Converts an Unsigned 8-bit integer value into an array of bytes.
        /// </summary>
        /// <param name="value">Source data for conversion.</param>
        /// <returns>The result value after conversion.</returns>
        public static byte[] ConvertFromUInt8(byte value)
        {
            // The result is a single byte holding the value.
            return new[] { value };
        }

        private static int ConvertToInt32(byte[] rawData)
        {
            var filledByteArray = FillByteArray(rawData).ToArray();
            return BitConverter.ToInt32(filledByteArray, 0);
        }

        /// <summary>
        /// Appends zero bytes up to a length of 4. Arrays that are already 4 bytes or longer are
        /// returned unchanged, as a copy. A null input throws.
        /// </summary>
        private static IEnumerable<byte> FillByteArray(byte[] rawData)
        {
            var fillingArray = rawData.ToList();
            while( fillingArray.Count < 4)
            {
                fillingArray.Insert(fillingArray.Count, 0x00);
            }

            return fillingArray.ToArray();
        }
    }
}
