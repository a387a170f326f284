namespace SydaRio.DtmManager.Communication.Modbus.Utils
{
    using System;
    using System.Globalization;


    /// <summary>
    /// Static helpers that move bit fields between byte arrays, reverse byte order and turn 1 to 4
    /// little-endian bytes into integers.
    /// </summary>
    public class BitOperations
    {
        /// <summary>
        /// Gets the specified bits from source array and insert to destination array.
        /// </summary>
        /// <param name="source">The source byte array.</param>
        /// <param name="destination">The destination byte array.</param>
        /// <param name="sourceStartBit">
        ///   The index (in bits) specifying where to start reading in the source Bitarray.
        /// </param>
        /// <param name="destinationStartBit">
        ///   The index (in bits) specifying where to start writing in the destination Bitarray.
        /// </param>
        /// <param name="bitLength">
        ///   Length in bits of data field.
        /// </param>
        public static void InsertByteData(byte[] source, byte[] destination, int sourceStartBit, int destinationStartBit, int bitLength)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (destinationStartBit < 0)
            {
                throw new ArgumentOutOfRangeException("destination");
            }

            if (sourceStartBit < 0)
            {
                throw new ArgumentOutOfRangeException("sourceStartBit");
            }

            if (bitLength < 0)
            {
                throw new ArgumentException("bitLength < 0");
            }

            // Both range checks run before any byte is touched, so a rejected call leaves
            // destination unchanged.
            if ((sourceStartBit + bitLength) > (source.Length * 8))
            {
                throw new ArgumentException(
                    "The Source-Array is to small for the amount of Bits to read. (sourceStartBit + bitLength > source.Length*8)");
            }

            if ((destinationStartBit + bitLength) > (destination.Length * 8))
            {
                throw new ArgumentException(
                    "The Destination-Array is to small for the amount of Bits to write. (destinationStartBit + bitLength > destination.Length*8)");
            }

            // The implementation takes destination first, the reverse of the public parameter
            // order.
            InsertByteDataImpl(destination, destinationStartBit, source, sourceStartBit, bitLength);
        }

        /// <summary>
        /// Streams bits through an int buffer one chunk at a time: first the destination bits kept
        /// before the field, then the source bits, then the destination bits kept after it. Each
        /// full byte is written back in order, so a field spanning bytes keeps its neighbouring
        /// bits.
        /// </summary>
        private static void InsertByteDataImpl(
	        byte[] destination, int destinationStartBit,
	        byte[] source, int sourceStartBit,
	        int bitLength)
        {
        	int sourceStartByte = sourceStartBit / 8;
        	int sourceOffsetByte = sourceStartBit % 8;

        	int destinationStartByte = destinationStartBit / 8;
        	int destinationEndByte = (destinationStartBit + bitLength) / 8;
        	int limitedLength = 0;

        	int buffer = 0;

        	int sourceByte;
        	int bufferLength;

        	// Bits of the field that fall into the last, partial destination byte; zero means the
        	// field ends on a byte boundary and there is no tail to keep.
        	int lastByteBitCount = (destinationStartBit + bitLength) % 8;
        	// Same as destinationStartBit % 8. For example, with destinationStartBit 13 this is 5,
        	// so the top 5 bits of destination[1] are kept.
        	int destinationOffsetByte = destinationStartBit - ((destinationStartBit / 8) * 8);

        	// destinationOffsetByte > 0
        	if (destinationOffsetByte != 0)
        	{
        		// Re-feeds the leading bits of the first destination byte so they are written back
        		// unchanged.
        		sourceByte = destination[destinationStartByte];
        		bufferLength = destinationOffsetByte;
  
        		buffer = InsertBuffer(destination, sourceByte, buffer, bufferLength,
        			ref destinationStartByte, ref limitedLength);
        	}

        	// Taken only when the field runs past the first source byte; the shift drops the bits
        	// before sourceStartBit.
        	if (bitLength > (8 - sourceOffsetByte))
        	{
        		sourceByte = (source[sourceStartByte++] << sourceOffsetByte);
        		bufferLength = 8 - sourceOffsetByte;

        		buffer = InsertBuffer(destination, sourceByte, buffer, bufferLength,
        			ref destinationStartByte, ref limitedLength);

        		bitLength -= (8 - sourceOffsetByte);
        		sourceOffsetByte = 0;

        		// Uses > rather than >=, so a final full byte is left to the tail step with
        		// sourceOffsetByte already 0.
        		while (bitLength > 8)
        		{
        			sourceByte = source[sourceStartByte++];
        			bufferLength = 8;

        			buffer = InsertBuffer(destination, sourceByte, buffer, bufferLength,
        				ref destinationStartByte, ref limitedLength);

        			bitLength -= 8;
        		}
        	}

        	if (bitLength > 0)
        	{
        		sourceByte = source[sourceStartByte] << sourceOffsetByte;
        		bufferLength = bitLength;

        		buffer = InsertBuffer(destination, sourceByte, buffer, bufferLength,
        			ref destinationStartByte, ref limitedLength);

        		if (lastByteBitCount > 0)
        		{
        			// Shifting past the field bits leaves only the destination bits after the
        			// field, which are fed back so the last byte keeps them.
        			sourceByte = destination[destinationEndByte] << lastByteBitCount;
        			bufferLength = 8 - lastByteBitCount;

        			InsertBuffer(destination, sourceByte, buffer, bufferLength,
        				ref destinationStartByte, ref limitedLength);
        		}
        	}

        	// After the tail the pending bit count must be a whole number of bytes; anything left
        	// over means the accounting went wrong and bits were never written.
        	if (limitedLength != 0)
        	{
        		throw new InvalidOperationException();
        	}
        }

        /// <summary>
        /// Adds the top count bits of sourceByte to the buffer and writes out a byte once 8 or more
        /// bits are pending. Offset counts the pending bits, and the returned buffer holds them
        /// above the low 8 bits.
        /// </summary>
        private static int InsertBuffer(
	        byte[] destination, int sourceByte,
	        int buffer, int count,
	        ref int destinationStartByte, ref int offset)
        {
        	// Masks the value to 8 bits, because callers pass shifted values that can carry bits
        	// above bit 7.
        	sourceByte &= 0xFF;
        	buffer |= sourceByte;

        	// Keeps only the count highest bits of the low byte, then moves them above the low
        	// byte so the next chunk can be ORed in.
        	buffer >>= (8 - count);
        	buffer <<= 8;

        	offset += count;

        	if (offset >= 8)
        	{
        		byte data = (byte)(buffer >> offset);
        		// Clears only the low byte; bits above it are not masked here.
        		buffer &= unchecked((int)0xFFFFFF00);
        		offset -= 8;

        		destination[destinationStartByte++] = data;
        	}

        	return buffer;
        }

        /// <summary>
        /// Gets the specified bits from command parameter data, and right-aligns them
        /// if the length of extracted data is not a multiple of 8.
        /// </summary>
        /// <param name="commandData">
        /// Command data that contains the Parameter value bits
        /// that need to be extracted.
        /// </param>
        /// <param name="bitPosition">The bit position where to read the extracted data.</param>
        /// <param name="bitLength">The bit length of extracted data.</param>
        /// <returns>
        /// Array that contains the extracted data.
        /// </returns>
        public static byte[] ExtractByteData(byte[] commandData, int bitPosition, int bitLength)
        {
            if (commandData == null)
            {
                throw new ArgumentNullException("commandData");
            }

            // Reads the bytes that hold the field, MSB-first. For example, bitPosition 4 and
            // bitLength 12 read bytes 0 and 1; after the shift the 12 bits are right-aligned in 2
            // bytes.
            int byteBorderStart = bitPosition / 8;
            // bitLength must be at least 1. With 0, byteBorderEnd can be less than byteBorderStart
            // and the array size becomes zero or negative.
            int byteBorderEnd = (bitPosition + bitLength - 1) / 8;
            int shiftBits = bitPosition % 8;
            // With shiftBits 0 the shift by 8 leaves the byte mask at 0, so no bits are borrowed
            // from the next byte.
            byte nextValueBitMask = (byte)(0xFF << (8 - shiftBits));
            byte[] parameterData = new byte[(bitLength + 7) / 8];

            byte value;

            for (int i = byteBorderStart; i < byteBorderStart + parameterData.Length; i++)
            {
                value = (byte)(commandData[i] << shiftBits);
                if (i < byteBorderEnd)
                {
                    // Pulls in the top shiftBits bits of the next byte to fill the low bits freed
                    // by the left shift.
                    value |= (byte)((commandData[i + 1] & nextValueBitMask) >> (8 - shiftBits));
                }

                parameterData[i - byteBorderStart] = value;
            }

            byte lastByteFilledDataMask = (byte)(0xFF << ((8 - (bitLength % 8)) % 8));
            parameterData[parameterData.Length - 1] &= lastByteFilledDataMask;

            if (bitLength % 8 != 0)
            {
                // Moves the field to the low end of the array, carrying bits from each byte into
                // the next one.
                RightShift(ref parameterData, 8 - (bitLength % 8));
            }

            return parameterData;
        }

        /// <summary>
        /// Shifts the whole array right as one big-endian number; the top bits of the first byte
        /// become zero.
        /// </summary>
        private static void RightShift(ref byte[] buffer, int bits)
        {
            // A value of 8 is accepted; the shift for the carry is then 0.
            if (bits < 0 || bits > 8)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Invalid bits value, it should be within 0~8."), "bits");
            }

            byte temp = 0;

            for (int i = 0; i < buffer.Length; i++)
            {
                byte data = buffer[i];
                buffer[i] = (byte)((byte)(data >> bits) | temp);
                temp = (byte)(data << (8 - bits));
            }
        }

        /// <summary>
        /// Reverses the bytes order.
        /// </summary>
        /// <param name="byteArray">The byte array to reverse.</param>
        /// <returns>The byte array with bytes order reversed.</returns>
        public static byte[] Swap(byte[] byteArray)
        {
            if (byteArray == null)
            {
                throw new ArgumentNullException("byteArray");
            }

            int arrayLength = byteArray.Length;
            // Arrays of length 0 or 1 come back as the same instance, not a copy.
            if (arrayLength <= 1)
            {
                return byteArray;
            }

            byte[] result = new byte[byteArray.Length];
            for (int i = 0; i < arrayLength; i++)
            {
                result[i] = byteArray[arrayLength - 1 - i];
            }

            return result;
        }

        /// <summary>
        /// Extracts the data from byte array and convert to Int.
        /// </summary>
        /// <param name="parameterData">The parameterData.</param>
        /// <returns>An Int value contained the data in parameterData.</returns>
        public static int ConvertToInt(byte[] parameterData)
        {
            if (parameterData == null)
            {
                throw new ArgumentNullException("parameterData");
            }

            int length = parameterData.Length;

            byte signedByte;

            // Data is read little-endian. A 1-byte value is sign-extended from bit 7, so 0x80
            // gives -128. A 3-byte value is sign-extended from the top bit of parameterData[2].
            if (length == 1)
            {
                // Convert data to int16.
                signedByte = (parameterData[0] & 0x80) == 0x80 ? (byte)0xFF : (byte)0;
                return BitConverter.ToInt16(new[] { parameterData[0], signedByte }, 0);
            }

            // BitConverter uses machine byte order, which is little-endian on the usual .NET
            // Framework platforms. Length 2 returns the Int16 widened to int.
            if (length == 2)
            {
                // Convert data to int16.
                return BitConverter.ToInt16(parameterData, 0);
            }

            if (length == 3)
            {
                // Convert data to int32.
                signedByte = (parameterData[2] & 0x80) == 0x80 ? (byte)0xFF : (byte)0;
                return BitConverter.ToInt32(new[] { parameterData[0], parameterData[1], parameterData[2], signedByte }, 0);
            }

            if (length == 4)
            {
                // Convert data to int32.
                return BitConverter.ToInt32(parameterData, 0);
            }

            throw new ArgumentException(
                string.Format(CultureInfo.InvariantCulture, "Invalid length of parameterData array."), "parameterData");
        }

        /// <summary>
        /// Extracts the data from byte array and convert to unit.
        /// </summary>
        /// <param name="parameterData">The parameterData.</param>
        /// <returns> The UInt value contained the data in parameterData.</returns>
        /// <exception cref="ArgumentNullException"><c>parametersData</c> is null.</exception>
        /// <exception cref="ArgumentException">
        /// Invalid length of parameterData array. The <c>parameterData.Length</c> is not between 1 and 4.
        /// </exception>
        public static uint ConvertToUInt(byte[] parameterData)
        {
            if (parameterData == null)
            {
                throw new ArgumentNullException("parameterData");
            }

            int length = parameterData.Length;

            if (length == 1)
            {
                return parameterData[0];
            }

            if (length == 2)
            {
                // Convert data to uint16.
                return BitConverter.ToUInt16(parameterData, 0);
            }

            // Pads with a zero high byte, so 3 bytes never produce a sign bit.
            if (length == 3)
            {
                // Convert data to uint32.
                return BitConverter.ToUInt32(new[] { parameterData[0], parameterData[1], parameterData[2], (byte)0 }, 0);
            }

            if (length == 4)
            {
                // Convert data to uint32.
                return BitConverter.ToUInt32(parameterData, 0);
            }

            throw new ArgumentException(
                string.Format(CultureInfo.InvariantCulture, "Invalid length of parameterData array."), "parameterData");
        }
    }
}
