/*
 * Adapts conversion functions with the dtmManager signature (value, bitPosition, bitLength) to the
 * register layout used on the wire. Most functions delegate to ModbusMappingConverters and then
 * fix byte or word order. Strings swap the two bytes of every register, 32- and 64-bit integers
 * reverse the register order, and decoding applies the same corrections in the opposite direction.
 * Enums and 4-bit values are handled locally by shifting within a single register, and UTF-8
 * strings are packed and unpacked here with zero padding.
 */
using SydaRio.DtmManager.Communication.Modbus;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Telsarel.Dtm.Common.BusinessLogic.Modbus
{
    public static class ModbusConversionFunctions
    {
        #region Conversion Functions of dtmManager

        public static ushort[] ConvertFromBoolean(bool value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromBool(value, bitPosition, bitLength);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength",
            Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        public static ushort[] ConvertFromEnum(int value, int bitPosition, int bitLength)
        {
            // bitLength is ignored: the value is shifted into place and truncated to 16 bits, and
            // all other bits of the register are zero. For example, value 3 at bitPosition 4 gives
            // 0x0030.
            var registerValue = (ushort) (value << bitPosition);
            return new[] {registerValue};
        }

        public static ushort[] ConvertFromFloat(float value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromSingle(value, bitPosition, bitLength);
        }

        public static ushort[] ConvertFromInt16(int value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromInt16((short) value, bitPosition, bitLength);
        }

        public static ushort[] ConvertFromString(string value, int bitPosition, int bitLength)
        {
            // Each register returned by the library is byte-swapped, so 0x4241 becomes 0x4142.
            return
                SwitchBytesInRegisters(ModbusMappingConverters.ConvertFromString(value, bitPosition, bitLength));
        }

        public static ushort[] ConvertFromUInt16(uint value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromUInt16((ushort) value, bitPosition, bitLength);
        }

        public static ushort[] ConvertFromUInt32(uint value, int bitPosition, int bitLength)
        {
            // Reversing the array swaps the word order relative to the library output, so {0x1234,
            // 0x5678} becomes {0x5678, 0x1234}.
            return ModbusMappingConverters.ConvertFromUInt32(value, bitPosition, bitLength).Reverse().ToArray();
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength",
                Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint",
            Justification = "Reviewed. Okay here.")]
        public static ushort[] ConvertFromUInt4(byte value, int bitPosition, int bitLength)
        {
            // Only a shift into one register; the value is not masked to four bits, so a value
            // above 15 reaches the neighbouring bits.
            var registerValue = (ushort) (value << bitPosition);
            return new[] {registerValue};
        }

        public static ushort[] ConvertFromUInt64(ulong value, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertFromUInt64(value, bitPosition, bitLength).Reverse().ToArray();
        }

        public static ushort[] ConvertFromUInt8(byte value, int bitPosition, int bitLength)
        {
            // A 4-bit length is routed to the nibble converter; every other length goes to the
            // library byte converter.
            if (bitLength == 4) return ConvertFromUInt4(value, bitPosition, bitLength);

            return ModbusMappingConverters.ConvertFromByte(value, bitPosition, bitLength);
        }

        public static ushort[] ConvertFromUtf8(string value, int bitPosition, int bitLength)
        {
            if (bitPosition != 0) throw new ArgumentException("Start Bit position must be 0.", "bitPosition");
            if (bitLength%16 != 0)
                throw new ArgumentException("bit length must be a multiple of 16.", "bitLength");

            // One register per 16 bits; the new array starts zeroed, so unused bytes end up as
            // null characters.
            var registers = new ushort[bitLength/16];
            var bytes = System.Text.Encoding.UTF8.GetBytes(value);
            // The limit counts UTF-8 bytes, not characters, so multi-byte characters use up more
            // of the space.
            if (bytes.Length > bitLength/8) // does not need to be fully filled. In this case it will simply be padded with zeros, i.e. null-char
                throw new ArgumentException("The string value does not fit into the given registers.", "value");
            // BlockCopy lays the bytes into the ushort array in memory order, so on a
            // little-endian machine the first byte lands in the low half and the swap below moves
            // it to the high half. With bitLength 32 and "AB", the registers {0x4241, 0} become
            // {0x4142, 0}.
            Buffer.BlockCopy(bytes, 0, registers, 0, bytes.Length);

            return SwitchBytesInRegisters(registers);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool",
            Justification = "Following dtmManager signature.")]
        public static bool ConvertToBoolean(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToBool(rawData, bitPosition, bitLength);
        }

        public static int ConvertToEnum(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Single throws unless exactly one register is supplied. The mask keeps bitLength low
            // bits: for raw 0x00B0, bitPosition 4 and bitLength 3, 0xB0 >> 4 gives 0xB, and
            // masking with 0x7 gives 3.
            var bitsToShiftToTheRight = rawData.Single() >> bitPosition;
            var singleMask = ~(uint.MaxValue << bitLength);
            return (ushort)(bitsToShiftToTheRight & singleMask);
        }

        public static float ConvertToFloat(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToSingle(rawData, bitPosition, bitLength);
        }

        public static int ConvertToInt16(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToInt16(rawData, bitPosition, bitLength);
        }

        public static string ConvertToString(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Registers are swapped before the library call, the inverse of ConvertFromString.
            return
                ModbusMappingConverters.ConvertToString(SwitchBytesInRegisters(rawData), bitPosition, bitLength);
        }

        public static uint ConvertToUInt16(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToUInt16(rawData, bitPosition, bitLength);
        }

        public static uint ConvertToUInt32(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Register order is reversed before decoding, matching ConvertFromUInt32.
            return
                ModbusMappingConverters.ConvertToUInt32(
                    rawData.Reverse().ToArray(), bitPosition, bitLength);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength",
            Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint",
            Justification = "Reviewed. Okay here.")]
        public static byte ConvertToUInt4(ushort[] rawData, int bitPosition, int bitLength)
        {
            // bitLength is ignored and exactly four bits are returned. For raw 0x0A50 with
            // bitPosition 4 the shift gives 0xA5, and the low nibble is 5.
            var bitsToShiftToTheRight = rawData.Single() >> bitPosition;
            var registerValue = BitConverter.GetBytes((ushort) bitsToShiftToTheRight);
            //Note: Output of BitConverter.GetBytes is LittleEndian: In [0] is the LSB, but the first byte only contains the lower 8 bits

            return (byte) (registerValue[0] & 0xF);
        }

        public static ulong ConvertToUInt64(ushort[] rawData, int bitPosition, int bitLength)
        {
            return ModbusMappingConverters.ConvertToUInt64(rawData.Reverse().ToArray(), bitPosition, bitLength);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint8",
            Justification = "Reviewed. Okay here.")]
        public static byte ConvertToUInt8(ushort[] rawData, int bitPosition, int bitLength)
        {
            if (bitLength == 4) return ConvertToUInt4(rawData, bitPosition, bitLength);
            return ModbusMappingConverters.ConvertToByte(rawData, bitPosition, bitLength);
        }

        public static string ConvertToUtf8(ushort[] rawdata, int bitPosition, int bitLength)
        {
            if (bitPosition != 0) throw new ArgumentException("Start Bit position must be 0.", "bitPosition");
            if (bitLength%16 != 0)
                throw new ArgumentException("bit length must be a multiple of 16.", "bitLength");

            // Undoes the swap in ConvertFromUtf8, so on a little-endian machine BlockCopy restores
            // the original byte order.
            var registersInDtmManagerEndianess = SwitchBytesInRegisters(rawdata);

            var octets = bitLength/8;
            var buffer = new byte[octets];
            // rawdata must hold at least bitLength/16 registers or BlockCopy throws; extra
            // registers are ignored.
            Buffer.BlockCopy(registersInDtmManagerEndianess, 0, buffer, 0, octets);
            // Only trailing null padding is removed; nulls followed by other characters stay in
            // the string.
            return System.Text.Encoding.UTF8.GetString(buffer).TrimEnd('\0');
        }

        #endregion Conversion Functions of dtmManager

        #region Endianess Conversion

        public static ushort SwitchBytesInRegister(ushort rawData)
        {
            // The int shift leaves bits above the low 16 that the cast drops, so 0x1234 becomes
            // 0x3412.
            return (ushort) ((rawData << 8) | (rawData >> 8));
        }

        public static ushort[] SwitchBytesInRegisters(ushort[] rawData)
        {
            // Returns a new array and leaves the input unchanged.
            return rawData.Select(SwitchBytesInRegister).ToArray();
        }

        public static uint SwitchRegistersInUInt32(uint value)
        {
            // Swaps the 16-bit halves, so 0x12345678 becomes 0x56781234.
            return (value << 16) | (value >> 16);
        }

        #endregion Endianess Conversion
    }
}
