namespace SydaRio.DtmManager.Communication.Modbus.Utils
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The class contains mothods for data type conversion. 
    /// </summary>
    public static class DataTypeConverter
    {
        private const int ByteCountOfUshort = 2;

        /// <summary>
        /// Converts the <c>byte</c> array to <c>ushort</c> array.
        /// </summary>
        /// <param name="values">The original <c>byte</c> array.</param>
        /// <returns>The <c>ushort</c> array converted.</returns>
        /// <exception cref="ArgumentNullException"><c>values</c> is null.</exception>
        public static ushort[] ConvertByteArrayToUshortArray(byte[] values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            // Pack every two bytes into an <c>ushort</c>.
            if (values.Length % 2 != 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid length of values, it's length should be multiple of 2."), "values");
            }

            int temp = values.GetLength(0) / ByteCountOfUshort;
            ushort[] result = new ushort[temp];
            for (int i = 0; i < temp; i++)
            {
                // Bytes are big-endian: { 0x12, 0x34 } becomes 0x1234.
                ushort unsignUshortByte = (ushort)values[(2 * i) + 1];
                unsignUshortByte |= (ushort)(values[2 * i] << 8);
                result[i] = unsignUshortByte;
            }

            return result;
        }

        /// <summary>
        /// Converts the <c>ushort</c> array to <c>byte</c> array.
        /// </summary>
        /// <param name="values">The original <c>ushort</c> array.</param>
        /// <returns>The <c>byte</c> array converted.</returns>
        /// <exception cref="ArgumentNullException"><c>values</c> is null.</exception>
        public static byte[] ConvertUshortArrayToByteArray(ushort[] values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            int arrayLength = values.Length;
            // Exact inverse of ConvertByteArrayToUshortArray. An empty input gives an empty array.
            byte[] outputBuffer = new byte[ByteCountOfUshort * arrayLength];
            for (int i = 0; i < values.Length; i++)
            {
                outputBuffer[(2 * i) + 1] = (byte)(values[i] & 0x00FF);
                outputBuffer[2 * i] = (byte)((values[i] & 0xFF00) >> 8);
            }

            return outputBuffer;
        }
    }
}
