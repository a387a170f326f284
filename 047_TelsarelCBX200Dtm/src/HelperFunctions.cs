namespace Telsarel.CBX200.Dtm
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// Contains supporting functions.
    /// </summary>
    public static class HelperFunctions
    {
        /// <summary>
        /// Decodes the request for protocol specific handling.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <returns>Request byte send to unit.</returns>
        public static byte[] DecodeBytes(string requestData)
        {
            // Uppercase digits only; lowercase 'a'-'f' are not in this table and decode as zero.
            char[] hexValues = new char[16] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
            // Indexed by ASCII code, so any character outside the table maps to zero instead of
            // throwing.
            char[] hexValuesToIndex = new char[256];

            for (uint index = 0; index < 16; ++index)
            {
                hexValuesToIndex[hexValues[index]] = (char)index;
            }

            // An odd-length string drops its last character, e.g. "ABC" gives one byte, 0xAB.
            byte[] bytes = new byte[requestData.Length / 2];
            byte[] RequestBytes = Encoding.ASCII.GetBytes(requestData);
            int i = 0;
            int j = 0;
            // Stops before a trailing unpaired character, so i + 1 never runs past the end.
            while (i < requestData.Length - 1)
            {
                // High nibble first: "1F" becomes (1 << 4) + 15 = 31.
                bytes[j] = (byte)((hexValuesToIndex[RequestBytes[i]] << 4) + hexValuesToIndex[RequestBytes[i + 1]]);
                i += 2;
                j++;
            }

            return bytes;
        }

        /// <summary>
        /// Encodes the response byte array in hexadecimal format.
        /// </summary>
        /// <param name="responseBytes">The response bytes to be encoded.</param>
        /// <returns>Encoded response.</returns>
        public static string EncodeBytes(byte[] responseBytes)
        {
            string[] hexValues = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };
            // Two uppercase characters per byte, so the result is always twice the input length;
            // an empty array gives an empty string.
            string responseText = string.Empty;
            for (int i = 0; i < responseBytes.Length; i++)
            {
                // The mask keeps the high nibble in range 0..15, e.g. 0xA7 >> 4 = 10 gives "A".
                responseText += hexValues[(responseBytes[i] >> 4) & 0xF];
                responseText += hexValues[responseBytes[i] & 0xF];
            }

            return responseText;
        }

        /// <summary>
        /// Retrieves the response data from the unit.
        /// </summary>
        /// <param name="timeOut">The timeout value.</param>
        /// <param name="responseLength">Response data length.</param>
        /// <param name="serialPortAccessor">Object to access serial port resources.</param>
        /// <returns>Response data from the unit.</returns>
        public static byte[] ReadDataWithKnownLength(uint timeOut, uint responseLength, SerialPortAccess serialPortAccessor)
        {
            // Lengths above 65535 are read until the line goes quiet, not into a fixed buffer.
            if (responseLength > 65535)
            {
                return ReadDataWithUnknownLength(timeOut, responseLength, serialPortAccessor);
            }

            // A zero timeout means the accessor's transaction timeout is used instead.
            uint tempTimeOut = timeOut == 0 ? serialPortAccessor.TransactionTimeOut : timeOut;
            int readLength = 0;

            serialPortAccessor.SetReadTimeOut((int)tempTimeOut);

            byte[] readBuffer = new byte[responseLength];

            // Loops until every requested byte arrives; each Read may return fewer bytes, and a
            // read timeout throws out of the loop.
            while (readLength != responseLength)
            {
                readLength += serialPortAccessor.Read(readBuffer, readLength, (int)(responseLength - readLength));
            }

            return readBuffer;
        }

        /// <summary>
        /// Retrieves the response data from the unit.
        /// </summary>
        /// <param name="timeOut">The timeout value.</param>
        /// <param name="serialPortAccessor">Object to access serial port resources.</param>
        /// <param name="responseLength">Response data length.</param>
        /// <returns>Response data from the unit.</returns>
        public static byte[] ReadDataWithUnknownLength(uint timeOut, uint? responseLength, SerialPortAccess serialPortAccessor)
        {
            var responseData = new List<byte>();

            // As above, zero falls back to the transaction timeout.
            var localTimeout = timeOut == 0 ? serialPortAccessor.TransactionTimeOut : timeOut;
            var initRead = false;

            // Each byte read waits only the inter-character timeout; the overall limit is tracked
            // by the stopwatch.
            serialPortAccessor.SetReadTimeOut((int)serialPortAccessor.IntercharTimeOut);
            var timeTracker = Stopwatch.StartNew();

            do
            {
                try
                {
                    var byteFromPort = serialPortAccessor.ReadByte();
                    // After the first byte, a gap longer than the inter-character timeout ends the
                    // response.
                    initRead = true;
                    responseData.Add((byte)byteFromPort);
                }
                catch (TimeoutException)
                {
                    // No character has arrived
                    if (initRead)
                    {
                        // Response already received.
                        return responseData.ToArray();
                    }
                }

                // When zero bytes are expected, reaching the overall timeout returns whatever
                // arrived, possibly an empty array, instead of throwing.
                if ((timeTracker.ElapsedMilliseconds >= localTimeout) && responseLength == 0)
                {
                    // No response Data is expected and Local timeout has expired.
                    return responseData.ToArray();
                }
            }
            while (timeTracker.ElapsedMilliseconds < localTimeout);

            // Reached only when nothing arrived in time and a response was expected.
            throw new Exception("TimeOut occurred");
        }
    }
}
