namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using SydaRio.DtmManager.Communication.Modbus;

    /// <summary>
    /// This class contains functions for modbus mapping.
    /// </summary>
    public static class ModbusConversionFunctions
    {
        /// <summary>
        /// Converts ushort arrays to Boolean value.
        /// </summary>
        /// <param name="rawData">The ushort array.</param>
        /// <param name="bitPosition">The position within the first register where to get the value.</param>
        /// <param name="bitLength">For Boolean fields this value is ignored.</param>
        /// <returns>The converted Boolean value.</returns>
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "bool",
            Justification = "Following dtmManager signature.")]
        public static bool ConvertToBoolean(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToBool(rawData, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts datatype Boolean to ushort array for modbus registers.
        /// </summary>
        /// <param name="value">The Boolean value to convert.</param>
        /// <param name="bitPosition">The position within the first register where to set the value.</param>
        /// <param name="bitLength">For Boolean fields this value is ignored.</param>
        /// <returns>The converted ushort array.</returns>
        public static ushort[] ConvertFromBoolean(bool value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromBool(value, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts a uint8 value with bit length 4 into a ushort array.
        /// </summary>
        /// <param name="value">The uint8 value.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>The converted ushort array.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength", Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint", Justification = "Reviewed. Okay here.")]
        public static ushort[] ConvertFromUInt4(byte value, int bitPosition, int bitLength)
        {
            // The whole byte is shifted and nothing is masked, so only values 0–15 stay inside a
            // 4-bit field. For example, 5 at bit position 4 gives 0x0050. Bits shifted past bit 15
            // are dropped by the ushort cast.
            var converted = (ushort)(value << bitPosition);
            return new[] { converted };
        }

        /// <summary>
        /// Converts a ushort to uint8 with bitlength 4.
        /// </summary>
        /// <param name="rawData">An ushort array.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>Converted uint8.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength", Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint", Justification = "Reviewed. Okay here.")]
        public static byte ConvertToUInt4(ushort[] rawData, int bitPosition, int bitLength)
        {
            // rawData must hold exactly one register, otherwise Single throws. The field is
            // shifted down, the low byte is taken (index 0 on a little-endian host), and 4 bits
            // are kept. For example, 0x0A50 at position 4 gives 0x00A5, then 0xA5, then 5.
            var converted = (byte)((BitConverter.GetBytes((ushort)(rawData.Single() >> bitPosition))[0] & 0xf));
            return converted;
        }

        /// <summary>
        /// Converts from an value to a ushort array.
        /// </summary>
        /// <param name="value">An enum as value.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>The converted ushort array.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength", Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        public static ushort[] ConvertFromEnum(int value, int bitPosition, int bitLength)
        {
            // bitLength is ignored. The value is shifted into place and anything beyond bit 15 is
            // lost in the cast.
            var converted = (ushort)(value << bitPosition);
            return new[] { converted };
        }

        /// <summary>
        /// Converts a ushort to an enum.
        /// </summary>
        /// <param name="rawData">An ushort array.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>Converted generic.</returns>
        public static int ConvertToEnum(ushort[] rawData, int bitPosition, int bitLength)
        {
            // The mask has the low bitLength bits set: bitLength 3 gives ~(-1 << 3) = 0b111.
            // bitLength 0 gives mask 0. Because C# reduces an int shift count modulo 32, bitLength
            // 32 also gives mask 0.
            int mask = ~(-1 << bitLength);
            // rawData must hold exactly one register. For example, 0x0034 at position 4 with
            // length 3 gives 0x0003 & 0b111 = 3.
            var shifted = (ushort)(rawData.Single() >> bitPosition);
            var converted = (ushort)(shifted & mask);
            return converted;
        }

        /// <summary>
        /// Converts from a string value to ushort array.
        /// </summary>
        /// <param name="value">String value.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>The converted ushort array.</returns>
        public static ushort[] ConvertFromString(string value, int bitPosition, int bitLength)
        {
            // The two bytes of every register the library returns are swapped. ConvertToString
            // swaps back before decoding, so a round trip restores the string.
            return SwitchBytesInRegisters(ModbusMappingConverters.ConvertFromString(value, bitPosition, bitLength));
        }

        /// <summary>
        /// Converts an ushort array to a string.
        /// </summary>
        /// <param name="rawData">Ushort array with data.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>String value.</returns>
        public static string ConvertToString(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Bytes are swapped before decoding, mirroring ConvertFromString.
            return ModbusMappingConverters.ConvertToString(SwitchBytesInRegisters(rawData), bitPosition, bitLength);
        }

        /// <summary>
        /// Converts from a uint to ushort array.
        /// </summary>
        /// <param name="value">uint value.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>The converted ushort array.</returns>
        public static ushort[] ConvertFromUInt32(uint value, int bitPosition, int bitLength)
        {
            // The register order the library returns is reversed. ConvertToUInt32 reverses again
            // before converting, so the two stay symmetric.
            return ModbusMappingConverters.ConvertFromUInt32(value, bitPosition, bitLength).Reverse().ToArray();
        }

        /// <summary>
        /// Converts an ushort array to a uint.
        /// </summary>
        /// <param name="rawData">Ushort array with data.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>A uint value.</returns>
        public static uint ConvertToUInt32(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Registers are reversed back to the library's order before converting, mirroring
            // ConvertFromUInt32.
            return ModbusMappingConverters.ConvertToUInt32(rawData.Reverse().ToArray(), bitPosition, bitLength);
        }

        /// <summary>
        /// Converts from a ulong to ushort array.
        /// </summary>
        /// <param name="value">ulong value.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>The converted ushort array.</returns>
        public static ushort[] ConvertFromUInt64(ulong value, int bitPosition, int bitLength)
        {
            // The register order is reversed, as for UInt32. ConvertToUInt64 undoes it.
            return ModbusMappingConverters.ConvertFromUInt64(value, bitPosition, bitLength).Reverse().ToArray();
        }

        /// <summary>
        /// Converts an ushort array to a ulong.
        /// </summary>
        /// <param name="rawData">Ushort array with data.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>A ulong value.</returns>
        public static ulong ConvertToUInt64(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Registers are reversed back before converting, mirroring ConvertFromUInt64.
            return ModbusMappingConverters.ConvertToUInt64(rawData.Reverse().ToArray(), bitPosition, bitLength);
        }

        /// <summary>
        /// Converts an ushort array to a int16.
        /// </summary>
        /// <param name="rawData">Ushort array with data.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>An int16.</returns>
        public static int ConvertToInt16(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToInt16(rawData, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts from a int16 to ushort array.
        /// </summary>
        /// <param name="value">int16 value.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>The converted ushort array.</returns>
        public static ushort[] ConvertFromInt16(int value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromInt16((short)value, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts an ushort array to a byte.
        /// </summary>
        /// <param name="rawData">Ushort array with data.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>A byte value.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint8", Justification = "Reviewed. Okay here.")]
        public static byte ConvertToUInt8(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Only bitLength 4 takes the local path, which masks the result to 4 bits. Every other
            // length goes to the library.
            if (bitLength != 4)
            {
                return ModbusMappingConverters.ConvertToByte(rawData, bitPosition, bitLength);
            }

            return ConvertToUInt4(rawData, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts a byte to an ushort array.
        /// </summary>
        /// <param name="value">The uint8 value.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>The converted ushort array.</returns>
        public static ushort[] ConvertFromUInt8(byte value, int bitPosition, int bitLength)
        {
            // Only bitLength 4 takes the local shift. Every other length goes to the library.
            if (bitLength != 4)
            {
                return ModbusMappingConverters.ConvertFromByte(value, bitPosition, bitLength);
            }

            return ConvertFromUInt4(value, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts an ushort array to a uint16.
        /// </summary>
        /// <param name="rawData">Ushort array with data.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>A uint16.</returns>
        public static uint ConvertToUInt16(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToUInt16(rawData, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts from a uint16 to ushort array.
        /// </summary>
        /// <param name="value">The uint16 value.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <param name="bitPosition">The bit position where the bit vector is located in the ushort data.</param>
        /// <returns>The converted ushort array.</returns>
        public static ushort[] ConvertFromUInt16(uint value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromUInt16((ushort)value, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts an ushort array to a UTF8 encoded string.
        /// </summary>
        /// <param name="rawdata">Ushort array with data.</param>
        /// <param name="bitPosition">The bit position where the byte vector is located in the ushort data.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <returns>A converted string.</returns>
        /// <exception cref="ArgumentException">Thrown when legth is not a multiple of 16 or position is not 0.</exception>
        public static string ConvertToUtf8(ushort[] rawdata, int bitPosition, int bitLength)
        {
            if (bitPosition != 0)
            {
                throw new ArgumentException("Start Bit position must be 0.", nameof(bitPosition));
            }

            if (bitLength % 16 != 0)
            {
                throw new ArgumentException("bit length must be a multiple of 16.", nameof(bitLength));
            }

            // This value is a byte count. For example, bitLength 64 gives 8 bytes taken from four
            // registers.
            var registerCount = bitLength / 8;
            var toBeSwitchedBytes = new byte[registerCount];
            // BlockCopy copies the in-memory bytes of the ushort array, low byte first on a
            // little-endian host. Swapping first makes each register's high byte come first, so
            // 0x4142 yields 0x41, then 0x42. rawdata with fewer than bitLength / 16 registers
            // makes BlockCopy throw ArgumentException.
            Buffer.BlockCopy(SwitchBytesInRegisters(rawdata), 0, toBeSwitchedBytes, 0, registerCount);

            // Only trailing NUL padding is removed. NULs inside the text are kept.
            return System.Text.Encoding.UTF8.GetString(toBeSwitchedBytes).TrimEnd('\0');
        }

        /// <summary>
        /// Converts a string value to an UTF8 ushort array.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <param name="bitPosition">The bit position where the byte vector is located in the ushort data.</param>
        /// <param name="bitLength">The bit length of the value.</param>
        /// <returns>The converted ushort array.</returns>
        public static ushort[] ConvertFromUtf8(string value, int bitPosition, int bitLength)
        {
            if (bitPosition != 0)
            {
                throw new ArgumentException("Start Bit position must be 0.", nameof(bitPosition));
            }

            if (bitLength % 16 != 0)
            {
                throw new ArgumentException("bit length must be a multiple of 16.", nameof(bitLength));
            }

            // There is one register per 16 bits. Unused space stays zero, and ConvertToUtf8 trims
            // it off again.
            var rawData = new ushort[bitLength / 16];

            var rawBytes = System.Text.Encoding.UTF8.GetBytes(value);

            // The limit counts UTF-8 bytes, not characters, so a multi-byte character uses all of
            // its bytes. For example, bitLength 64 allows 8 bytes.
            if (rawBytes.Length > bitLength / 8)
            {
                throw new ArgumentException("The string value does not fit into the given registers.", nameof(value));
            }

            Buffer.BlockCopy(rawBytes, 0, rawData, 0, rawBytes.Length);

            // This swap puts the first byte of each pair into the register's high byte, matching
            // the swap in ConvertToUtf8.
            return SwitchBytesInRegisters(rawData);
        }

        /// <summary>
        /// Switch little endian and big endian.
        /// </summary>
        /// <param name="rawData">The data to process.</param>
        /// <returns>The new representation.</returns>
        public static ushort[] ConvertFromFloat(float value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromSingle(value, bitPosition, bitLength);
        }

        public static float ConvertToFloat(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToSingle(rawData, bitPosition, bitLength);
        }

        public static ushort[] SwitchBytesInRegisters(this ushort[] rawData)
        {
            return rawData.Select(SwitchBytesInRegister).ToArray();
        }

        /// <summary>
        /// Switch little endian and big endian.
        /// </summary>
        /// <param name="rawData">The data to process.</param>
        /// <returns>The new representation.</returns>
        public static ushort SwitchBytesInRegister(ushort rawData)
        {
            // For example, 0x1234 becomes 0x3412. The ushort cast drops the bits shifted above bit
            // 15. Swapping twice restores the input.
            return (ushort)(rawData << 8 | rawData >> 8);
        }

        /// <summary>
        /// Switch little endian and big endian.
        /// </summary>
        /// <param name="value">The data to process.</param>
        /// <returns>The new representation.</returns>
        public static uint SwitchRegistersInUInt32(uint value)
        {
            // This swaps the 16-bit halves, for example 0x12345678 becomes 0x56781234.
            return value << 16 | value >> 16;
        }
    }
}
