using System;
using System.Globalization;
using System.Text;
using SydaRio.DtmManager.Communication.Modbus.Utils;

namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// Provide conversion for modbus parameter value.
    /// </summary>
    public static class ModbusMappingConverters
    {
        #region Private Constants

        /// <summary>
        /// The number of bits in one modbus register.
        /// </summary>
        private const int BitsPerUnit = 16;

        /// <summary>
        /// The bit length of any 16 bits parameter.
        /// </summary>
        private const int BitLengthOfAny16BitsParameter = 16;

        /// <summary>
        /// The bit length of any 32 bits parameter.
        /// </summary>
        private const int BitLengthOfAny32BitsParameter = 32;

        /// <summary>
        /// The bit length of any 64 bits parameter.
        /// </summary>
        private const int BitLengthOfAny64BitsParameter = 64;

        #endregion

        /// <summary>
        /// Convert modbus parameter value in bit cluster to byte.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 8.</param>
        /// <returns>The converted parameter value.</returns>
        public static byte ConvertToByte(ushort[] rawData, int bitPosition, int bitLength)
        {
            // The bit length must be exactly 8, and the bits must lie inside rawData.
            ValidatesArguments(rawData, bitPosition, bitLength, 8);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);
            return originData[0];
        }

        /// <summary>
        /// Converts from a byte value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The byte value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 8.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromByte(byte value, int bitPosition, int bitLength)
        {
            // Only bitPosition is checked; bitLength is passed through unchecked, so a value other
            // than 8 changes the size of the result.
            ValidatesArguments(bitPosition);

            return ConvertFromValue(new[] { value }, bitPosition, bitLength);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to bool.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 1.</param>
        /// <returns>The converted parameter value.</returns>
        public static bool ConvertToBool(ushort[] rawData, int bitPosition, int bitLength)
        {
            // The bit length must be exactly 1.
            ValidatesArguments(rawData, bitPosition, bitLength, 1);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            // Any non-zero extracted value gives true.
            if (originData[0] == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts from a bool value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The bool value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 1.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromBool(bool value, int bitPosition, int bitLength)
        {
            // bitLength is not checked or used; the result is always one register.
            ValidatesArguments(bitPosition);

            var byteValue = new byte[1];

            if (value)
            {
                byteValue[0] = 1;
            }
            else
            {
                byteValue[0] = 0;
            }

            // The buffer holds one register, 2 bytes. Bits are counted from the high end, so
            // bitPosition 0 is the top bit, index 15. For example bitPosition 3 writes at bit
            // offset 16 - 3 - 1 = 12.
            var buffer = new byte[BitsPerUnit / 8];
            BitOperations.InsertByteData(byteValue, buffer, 7, BitsPerUnit - bitPosition - 1, 1);

            return DataTypeConverter.ConvertByteArrayToUshortArray(buffer);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to Int16.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 16.</param>
        /// <returns>The converted parameter value.</returns>
        public static short ConvertToInt16(ushort[] rawData, int bitPosition, int bitLength)
        {
            ValidatesArguments(rawData, bitPosition, bitLength, BitLengthOfAny16BitsParameter);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            // The two extracted bytes are swapped into the order BitConverter expects before
            // decoding.
            var reverseOrderData = new[] { originData[1], originData[0] };

            return BitConverter.ToInt16(reverseOrderData, 0);
        }

        /// <summary>
        /// Converts from a Int16 value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The Int16 value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 16.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromInt16(short value, int bitPosition, int bitLength)
        {
            ValidatesArguments(bitPosition);

            // The bytes from GetBytes are swapped in pairs, the reverse of the swap used when
            // reading, so a value round-trips.
            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0] };

            // The fixed length of 16 is used, not the given bitLength.
            return ConvertFromValue(reverseOrderData, bitPosition, BitLengthOfAny16BitsParameter);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to UInt16.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 16.</param>
        /// <returns>The converted parameter value.</returns>
        public static ushort ConvertToUInt16(ushort[] rawData, int bitPosition, int bitLength)
        {
            ValidatesArguments(rawData, bitPosition, bitLength, BitLengthOfAny16BitsParameter);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            var reverseOrderData = new[] { originData[1], originData[0] };

            return BitConverter.ToUInt16(reverseOrderData, 0);
        }

        /// <summary>
        /// Converts from a UInt16 value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The UInt16 value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 16.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromUInt16(ushort value, int bitPosition, int bitLength)
        {
            ValidatesArguments(bitPosition);

            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0] };

            return ConvertFromValue(reverseOrderData, bitPosition, BitLengthOfAny16BitsParameter);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to Int32.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 32.</param>
        /// <returns>The converted parameter value.</returns>
        public static int ConvertToInt32(ushort[] rawData, int bitPosition, int bitLength)
        {
            ValidatesArguments(rawData, bitPosition, bitLength, BitLengthOfAny32BitsParameter);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            // Bytes are swapped inside each register but the registers stay in order. For example
            // bytes b0 b1 b2 b3 become b1 b0 b3 b2.
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2] };

            return BitConverter.ToInt32(reverseOrderData, 0);
        }

        /// <summary>
        /// Converts from a Int32 value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The Int32 value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 32.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromInt32(int value, int bitPosition, int bitLength)
        {
            ValidatesArguments(bitPosition);

            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2] };

            // Unlike ConvertFromUInt32, this passes the caller's bitLength, so a value other than
            // 32 changes how many bits are inserted.
            return ConvertFromValue(reverseOrderData, bitPosition, bitLength);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to UInt32.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 32.</param>
        /// <returns>The converted parameter value.</returns>
        public static uint ConvertToUInt32(ushort[] rawData, int bitPosition, int bitLength)
        {
            ValidatesArguments(rawData, bitPosition, bitLength, BitLengthOfAny32BitsParameter);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2] };

            return BitConverter.ToUInt32(reverseOrderData, 0);
        }

        /// <summary>
        /// Converts from a UInt32 value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The UInt32 value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 32.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromUInt32(uint value, int bitPosition, int bitLength)
        {
            ValidatesArguments(bitPosition);

            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2] };

            return ConvertFromValue(reverseOrderData, bitPosition, BitLengthOfAny32BitsParameter);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to Int64.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 64.</param>
        /// <returns>The converted parameter value.</returns>
        public static long ConvertToInt64(ushort[] rawData, int bitPosition, int bitLength)
        {
            ValidatesArguments(rawData, bitPosition, bitLength, BitLengthOfAny64BitsParameter);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            // Every register's byte pair is swapped, and the four registers keep their order.
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2],
                originData[5], originData[4], originData[7], originData[6] };

            return BitConverter.ToInt64(reverseOrderData, 0);
        }

        /// <summary>
        /// Converts from a Int64 value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The Int64 value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 64.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromInt64(long value, int bitPosition, int bitLength)
        {
            ValidatesArguments(bitPosition);

            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2],
                originData[5], originData[4], originData[7], originData[6]  };

            // The caller's bitLength is passed, not 64.
            return ConvertFromValue(reverseOrderData, bitPosition, bitLength);
        }

        /// <summary>
        /// Converts from a UInt64 value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The UInt64 value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 64.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromUInt64(ulong value, int bitPosition, int bitLength)
        {
            ValidatesArguments(bitPosition);

            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2],
                originData[5], originData[4], originData[7], originData[6]  };

            return ConvertFromValue(reverseOrderData, bitPosition, bitLength);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to UInt64.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 64.</param>
        /// <returns>The converted parameter value.</returns>
        public static ulong ConvertToUInt64(ushort[] rawData, int bitPosition, int bitLength)
        {
            ValidatesArguments(rawData, bitPosition, bitLength, BitLengthOfAny64BitsParameter);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2],
                originData[5], originData[4], originData[7], originData[6] };

            // Same in-register byte swap as ConvertToInt64, read as unsigned.
            return BitConverter.ToUInt64(reverseOrderData, 0);
        }

        /// <summary>
        /// Converts from a ulong value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The ulong value.</param>
        /// <param name="bitPosition">The bit position of parameter.[0..15].</param>
        /// <param name="bitLength">The bit length of parameter.</param>
        /// <returns>Modbus transaction data.</returns>
        public static ushort[] ConvertFromInt64(ulong value, int bitPosition, int bitLength)
        {
            // This overload takes a ulong, so which one is chosen depends on the argument's static
            // type; it always inserts 64 bits.
            ValidatesArguments(bitPosition);

            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2],
                originData[5], originData[4], originData[7], originData[6]  };

            return ConvertFromValue(reverseOrderData, bitPosition, BitLengthOfAny64BitsParameter);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to Single.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 32.</param>
        /// <returns>The converted parameter value.</returns>
        public static float ConvertToSingle(ushort[] rawData, int bitPosition, int bitLength)
        {
            ValidatesArguments(rawData, bitPosition, bitLength, BitLengthOfAny32BitsParameter);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2] };

            // Float bits are swapped like Int32, so a word order that differs between devices
            // would give a different value.
            return BitConverter.ToSingle(reverseOrderData, 0);
        }

        /// <summary>
        /// Converts from a Single value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The Single value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 32.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromSingle(float value, int bitPosition, int bitLength)
        {
            ValidatesArguments(bitPosition);

            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2] };

            // The caller's bitLength is passed, not 32.
            return ConvertFromValue(reverseOrderData, bitPosition, bitLength);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to Double.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 64.</param>
        /// <returns>The converted parameter value.</returns>
        public static double ConvertToDouble(ushort[] rawData, int bitPosition, int bitLength)
        {
            ValidatesArguments(rawData, bitPosition, bitLength, BitLengthOfAny64BitsParameter);

            var originData = ExtractParameterData(rawData, bitPosition, bitLength);

            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2],
                originData[5], originData[4], originData[7], originData[6]  };

            return BitConverter.ToDouble(reverseOrderData, 0);
        }

        /// <summary>
        /// Converts from a double value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The double value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter. Must be 64.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromDouble(double value, int bitPosition, int bitLength)
        {
            ValidatesArguments(bitPosition);

            var originData = BitConverter.GetBytes(value);
            var reverseOrderData = new[] { originData[1], originData[0], originData[3], originData[2],
                originData[5], originData[4], originData[7], originData[6] };

            return ConvertFromValue(reverseOrderData, bitPosition, BitLengthOfAny64BitsParameter);
        }

        /// <summary>
        /// Convert modbus parameter value in bit cluster to string.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter.</param>
        /// <returns>The converted parameter value.</returns>
        public static string ConvertToString(ushort[] rawData, int bitPosition, int bitLength)
        {
            // There is no validation here: bitPosition, bitLength and null rawData are all passed
            // to extraction unchecked.
            var originData = ExtractParameterData(rawData, bitPosition, bitLength);
            var reverseOrderData = new byte[originData.Length];

            // Bytes are swapped pairwise; with an odd length the last byte stays zero.
            for (var i = 0; i + 1 < originData.Length; i += 2)
            {
                reverseOrderData[i + 1] = originData[i];
                reverseOrderData[i] = originData[i + 1];
            }

            var value = Encoding.ASCII.GetString(reverseOrderData);
            // The text is cut at the first NUL, so trailing zero padding and anything after it are
            // dropped.
            var endMarkPosition = value.IndexOf('\0');

            if (endMarkPosition > -1)
            {
                value = value.Substring(0, endMarkPosition);
            }

            return value;
        }

        /// <summary>
        /// Converts from a string value to a bit cluster for modbus transaction.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <param name="bitPosition">The starting bit position of the parameter. [0..15]</param>
        /// <param name="bitLength">The bit length of the parameter.</param>
        /// <returns>The converted data for modbus transaction.</returns>
        public static ushort[] ConvertFromString(string value, int bitPosition, int bitLength)
        {
            // The register count rounds up. For example bitLength 40 gives 40/16 = 2, plus 1 for
            // the remainder, so 3 registers and 6 bytes.
            var registerNumber = bitLength / BitsPerUnit;

            if (bitLength % BitsPerUnit > 0)
            {
                registerNumber++;
            }

            var reverseOrderData = new byte[registerNumber * 2];
            // Characters outside ASCII become '?'. A null value throws ArgumentNullException from
            // GetBytes.
            var valueInBytes = Encoding.ASCII.GetBytes(value);

            // Each pair of characters is stored with its bytes swapped, missing bytes are
            // zero-padded, and characters beyond registerNumber*2 are cut off.
            for (var i = 0; i + 1 < reverseOrderData.Length; i += 2)
            {
                reverseOrderData[i] = i + 1 < valueInBytes.Length ? valueInBytes[i + 1] : (byte)0;
                reverseOrderData[i + 1] = i < valueInBytes.Length ? valueInBytes[i] : (byte)0;
            }

            // bitPosition is ignored for strings; the data always starts at a register boundary.
            return DataTypeConverter.ConvertByteArrayToUshortArray(reverseOrderData);
        }

        /// <summary>
        /// Validates arguments.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The bit position of parameter.[0..15].</param>
        /// <param name="bitLength">The bit length of parameter.</param>
        /// <param name="correctBitLength">The correct bit length.</param>
        private static void ValidatesArguments(ushort[] rawData, int bitPosition, int bitLength, int correctBitLength)
        {
            ValidatesArguments(bitPosition);

            if (rawData == null)
            {
                throw new ArgumentNullException("rawData");
            }

            if (bitLength != correctBitLength)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid bitLength, it should be {0}.", correctBitLength), "bitLength");
            }

            // The bounds check counts the full bit span. For example 2 registers hold 32 bits, so
            // bitPosition 15 plus bitLength 32 = 47 is rejected.
            if (bitPosition + bitLength > rawData.Length * BitsPerUnit)
            {
                throw new ArgumentException("Invalid combination of parameters, the bits that parameters occupies are out of the range of rawData.");
            }
        }

        /// <summary>
        /// Validates arguments.
        /// </summary>
        /// <param name="bitPosition">The bit position of parameter.[0..15].</param>
        private static void ValidatesArguments(int bitPosition)
        {
            // Only a start bit within one register is accepted, 0 to 15.
            if (bitPosition < 0
                || bitPosition > 15)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid bitPostion, it should be within 0 ~ {0}.", 15), "bitPosition");
            }
        }

        /// <summary>
        /// Extracts the parameter data.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="bitPosition">The bit position of parameter.</param>
        /// <param name="bitLength">The bit length of parameter.</param>
        /// <returns>The data of parameter.</returns>
        private static byte[] ExtractParameterData(ushort[] rawData, int bitPosition, int bitLength)
        {
            // The offset is counted from the most significant end. For example 2 registers,
            // bitPosition 4 and bitLength 16 give 32 - 20 = 12 bits to skip.
            var bitsToStartExtracting = rawData.Length * BitsPerUnit - (bitPosition + bitLength);
            var rawDataInByte = DataTypeConverter.ConvertUshortArrayToByteArray(rawData);
            return BitOperations.ExtractByteData(rawDataInByte, bitsToStartExtracting, bitLength);
        }

        /// <summary>
        /// Converts the parameter in value format to modbus transaction bits.
        /// </summary>
        /// <param name="valueInByteFormat">The value.</param>
        /// <param name="bitPosition">The bit position of parameter.[0..15].</param>
        /// <param name="valueLength">The length of value.</param>
        /// <returns>Modbus transaction data.</returns>
        private static ushort[] ConvertFromValue(byte[] valueInByteFormat, int bitPosition, int valueLength)
        {
            var bufferSize = GetBufferSize(bitPosition, valueLength);
            var buffer = new byte[bufferSize];
            // This mirrors ExtractParameterData: the value ends bitPosition bits above the lowest
            // bit of the buffer.
            var insertBitsPosition = bufferSize * 8 - (bitPosition + valueLength);
            BitOperations.InsertByteData(valueInByteFormat, buffer, 0, insertBitsPosition, valueLength);
            return DataTypeConverter.ConvertByteArrayToUshortArray(buffer);
        }

        /// <summary>
        /// Get the size of buffer.
        /// </summary>
        /// <param name="bitPosition">The bit position of value.</param>
        /// <param name="lengthParameterValue">The length of the parameter</param>
        /// <returns>The buffer size.</returns>
        private static int GetBufferSize(int bitPosition, int lengthParameterValue)
        {
            // The size covers the start offset plus the length, rounded up to whole registers. For
            // example bitPosition 4 and length 16 give 20 bits, so 2 registers and 4 bytes.
            var registerNumber = (bitPosition + lengthParameterValue) / BitsPerUnit;

            if ((bitPosition + lengthParameterValue) % BitsPerUnit != 0)
            {
                registerNumber += 1;
            }

            return registerNumber * 2;
        }
    }
}
