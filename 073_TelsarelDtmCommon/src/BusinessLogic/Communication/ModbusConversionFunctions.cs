/*
 * Supplies the raw-register conversion functions used by parameter mappings; each takes the
 * register words plus a bit position and a bit length. Most delegate to SydaRio.DtmManager
 * ModbusMappingConverters. The local code adapts the layout at a few points: the 32-bit and 64-bit
 * integer pairs reverse register order in both directions, the string pair swaps the two bytes of
 * every register in both directions, and 4-bit values are packed and unpacked here. Float, 16-bit,
 * byte and boolean conversions pass through to the library with no register adjustment.
 */
using System;
using System.Linq;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public static class ModbusConversionFunctions
    {
        /// <summary>
        /// Decoding a bit field to bool is left entirely to the library converter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool",
            Justification = "Following dtmManager signature.")]
        #region Implementation of dtmManager conversion functions
        public static bool ConvertToBoolean(ushort[] rawData, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToBool(rawData, bitPosition, bitLength);
        }
        #endregion
        #region Implementation of custom conversion functions

        /// <summary>
        /// Encoding is the library counterpart of ConvertToBoolean, with no local adjustment.
        /// </summary>
        public static ushort[] ConvertFromBoolean(bool value, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromBool(value, bitPosition, bitLength);
        }

        /// <summary>
        /// Places a 4-bit value at bitPosition in a single register without consulting bitLength.
        /// The value is shifted as given and every other bit is zero: value 0xA at bitPosition 4
        /// gives 0x00A0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength", 
            Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint",
    Justification = "Reviewed. Okay here.")]
        public static ushort[] ConvertFromUInt4(byte value, int bitPosition, int bitLength)
        {
            return new ushort[] { (ushort)((byte)value << bitPosition) };
        }

        /// <summary>
        /// Reads the nibble at bitPosition from a single register; rawData must hold exactly one
        /// element or Single() throws. The register is shifted down, turned into bytes, and the
        /// first byte is masked with 0xF. On a little-endian host that byte is the low one, so
        /// 0x00A0 at bitPosition 4 gives 0x0A and then 0xA.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength",
            Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint",
            Justification = "Reviewed. Okay here.")]
        public static byte ConvertToUInt4(ushort[] rawData, int bitPosition, int bitLength)
        {
            return (byte)(BitConverter.GetBytes((rawData.Single() >> bitPosition)).First() & 0xf);

        }

        /// <summary>
        /// Shifts the enum value into place in one register without using bitLength: value 3 at
        /// bitPosition 2 yields 0x000C.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "bitLength",
            Justification = "Okay, because it follows the signature of dtmManager conversion function.")]
        public static ushort[] ConvertFromEnum(int value, int bitPosition, int bitLength)
        {
            return new ushort[] { (ushort)((int)value << bitPosition) };
        }

        /// <summary>
        /// Extracts bitLength bits starting at bitPosition from a single register. The mask comes
        /// from shifting all ones left past the field and inverting: bitLength 3 gives ~0xFFFFFFF8
        /// = 0x7, so register 0x0058 at bitPosition 3 becomes 0x0B and then 3.
        /// </summary>
        public static int ConvertToEnum(ushort[] rawData, int bitPosition, int bitLength)
        {
            ushort n = (ushort)(rawData.Single() >> bitPosition);
            uint mask = ~(uint.MaxValue << bitLength);
            return (int)(n & mask);
        }

        /// <summary>
        /// The library encodes the string first; then the two bytes of every register are swapped,
        /// so each register holds its two characters in the reverse of the library's order.
        /// </summary>
        public static ushort[] ConvertFromString(string value, int bitPosition, int bitLength)
        {
            var rawData = SwitchBytesInRegisters(SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromString(value, bitPosition, bitLength));

            return rawData;
        }

        /// <summary>
        /// Swaps the bytes back before the library decodes, which is the inverse of
        /// ConvertFromString.
        /// </summary>
        public static string ConvertToString(ushort[] rawData, int bitPosition, int bitLength)
        {
            string retStr = SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.
                ConvertToString(SwitchBytesInRegisters(rawData), bitPosition, bitLength);

            return retStr;
        }


        /// <summary>
        /// The library's register array is reversed before it is returned: a two-register result
        /// [a, b] comes out as [b, a].
        /// </summary>
        public static ushort[] ConvertFromUInt32(uint value, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromUInt32(value, bitPosition, bitLength)
                .Reverse().ToArray();
        }

        

        /// <summary>
        /// Reverses the registers back into the library's order before decoding, matching
        /// ConvertFromUInt32.
        /// </summary>
        public static uint ConvertToUInt32(ushort[] rawData, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToUInt32(rawData.Reverse().ToArray(),
                bitPosition, bitLength);
        }

        /// <summary>
        /// Same reversal as the 32-bit pair, applied across all returned registers: for four
        /// registers, [a, b, c, d] becomes [d, c, b, a].
        /// </summary>
        public static ushort[] ConvertFromUInt64(ulong value, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromUInt64(value, bitPosition, bitLength)
                .Reverse().ToArray();
        }

        public static ulong ConvertToUInt64(ushort[] rawData, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToUInt64(rawData.Reverse().ToArray(),
                bitPosition, bitLength);
        }

        public static int ConvertToInt16(ushort[] rawData, int bitPosition, int bitLength)
        {
            int retValue = SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToInt16(rawData, bitPosition, bitLength);

            return retValue;
        }

        /// <summary>
        /// Accepts int, matching the return type of ConvertToInt16, and casts it to short for the
        /// library.
        /// </summary>
        public static ushort[] ConvertFromInt16(int value, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromInt16((short)value, bitPosition, bitLength);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "uint8",
            Justification = "Reviewed. Okay here.")]
        public static byte ConvertToUInt8(ushort[] rawData, int bitPosition, int bitLength)
        {
            // A bitLength of exactly 4 is decoded by the local nibble reader, and every other
            // length by the library byte converter.
            return bitLength != 4 ?
                SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToByte(rawData, bitPosition, bitLength) :
                ConvertToUInt4(rawData, bitPosition, bitLength);
        }

        public static ushort[] ConvertFromUInt8(byte value, int bitPosition, int bitLength)
        {
            // Mirrors ConvertToUInt8: bitLength 4 uses the local nibble packer, and any other
            // length uses the library.
            return bitLength != 4 ?
                SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromByte(value, bitPosition, bitLength) :
                ConvertFromUInt4(value, bitPosition, bitLength);
        }

        /// <summary>
        /// Returns the library's 16-bit result widened to uint; the counterpart casts uint back to
        /// ushort before encoding.
        /// </summary>
        public static uint ConvertToUInt16(ushort[] rawData, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToUInt16(rawData, bitPosition, bitLength);
        }

        public static ushort[] ConvertFromUInt16(uint value, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromUInt16((ushort)value, bitPosition, bitLength);
        }

        /// <summary>
        /// Applies SwitchBytesInRegister to every element and returns a new array of the same
        /// length; an empty input gives an empty array.
        /// </summary>
        public static ushort[] SwitchBytesInRegisters(ushort[] rawData)
        {
            return rawData.Select(SwitchBytesInRegister).ToArray();
        }

        /// <summary>
        /// The register is promoted to int, so the left shift keeps every bit and the final cast
        /// drops the high part: 0x1234 becomes 0x123400 | 0x12 = 0x123412, which is cast to 0x3412.
        /// </summary>
        public static ushort SwitchBytesInRegister(ushort rawData)
        {
            return (ushort)((rawData << 8) | (rawData >> 8));
        }

        public static int ConvertToInt32(ushort[] rawData, int bitPosition, int bitLength)
        {
            // Reverses register order before decoding, the same scheme as the unsigned 32-bit
            // pair.
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToInt32(
                rawData.Reverse().ToArray(), bitPosition, bitLength);
        }

        public static ushort[] ConvertFromInt32(int value, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromInt32(
                value, bitPosition, bitLength).Reverse().ToArray();
        }
    
        /// <summary>
        /// Floating-point values pass straight through, without the register reversal applied to
        /// 32-bit integers.
        /// </summary>
        public static ushort[] ConvertFromSingle(float value, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromSingle(value, bitPosition, bitLength);
        }

        public static float ConvertToSingle(ushort[] rawData, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToSingle(rawData, bitPosition, bitLength);
        }
        
        /// <summary>
        /// Same library call as ConvertToSingle; the Float and Single names are interchangeable
        /// here.
        /// </summary>
        public static float ConvertToFloat(ushort[] rawData, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertToSingle(rawData, bitPosition, bitLength);
        }
        
        public static ushort[] ConvertFromFloat(float value, int bitPosition, int bitLength)
        {
            return SydaRio.DtmManager.Communication.Modbus.ModbusMappingConverters.ConvertFromSingle(value, bitPosition, bitLength);
        }
        
        #endregion
    }
}
