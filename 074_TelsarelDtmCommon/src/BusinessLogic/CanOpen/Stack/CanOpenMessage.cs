using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// This is the class for Canopen message
    /// </summary>
    internal class CanOpenMessage
    {
        public CanOpenMessage(int nodeId)
        {
            NodeId = nodeId;
        }

        public int NodeId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the two byte of standard CiA 302-7 except SegmentLength
        /// </summary>
        /// <param name="value">To be transmitted element in  UInt16</param>
        /// <returns>Transmission byte</returns>
        internal static IEnumerable<byte> GetBytes(ushort value)
        {
            // Big-endian: 0x1234 gives bytes 0x12, 0x34.
            return new[] { (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF) };
        }

        /// <summary>
        /// Get Starting Address
        /// </summary>
        /// <returns>Empty element with a length of 2 with value zero</returns>
        internal static IEnumerable<byte> EmptyStartingAddress()
        {
            return new byte[2];
        }

        /// <summary>
        /// Get Number Of Data
        /// </summary>
        /// <returns>Empty element with a length of 2 and value zero</returns>
        internal static IEnumerable<byte> EmptyNumberOfDataValue()
        {
            return new byte[2];
        }

        /// <summary>
        /// Method to convet value to byte
        /// </summary>
        /// <param name="value">value argument for converion</param>
        /// <returns>Returns the value as byte, or zero if it is outside the byte range 0-255</returns>
        internal static byte ValidateByteValue(int value)
        {
            // Node ids outside 0 to 255, such as 300 or -1, become 0 in the frame.
            try
            {
                return System.Convert.ToByte(value);
            }
            catch (System.OverflowException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Get Starting Address and Number Of Data as one stream
        /// </summary>
        /// <returns>Empty element</returns>
        internal static IEnumerable<byte> EmptyStartAddressAndNumberOfData()
        {
            // Produces four zero bytes; the order makes no difference because both halves are
            // zero.
            var frame = new List<byte>();
            frame.AddRange(EmptyNumberOfDataValue());
            frame.AddRange(EmptyStartingAddress());
            return frame.ToArray();
        }
    }
}
