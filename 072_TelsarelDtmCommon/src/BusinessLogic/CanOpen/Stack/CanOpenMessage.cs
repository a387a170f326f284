/*
 * Byte helpers for CANopen message fields: big-endian 16-bit encoding, two-byte zero placeholders,
 * and a clamp that turns out-of-range integers into a zero byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    internal class CanOpenMessage
    {
        public CanOpenMessage(int nodeId)
        {
            NodeId = nodeId;
        }

        public int NodeId { get; set; }

        internal static IEnumerable<byte> GetBytes(ushort value)
        {
            // The high byte comes first, so 0x1234 yields {0x12, 0x34}.
            return new[] { (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF) };
        }

        internal static IEnumerable<byte> EmptyStartingAddress()
        {
            return new byte[2];
        }

        internal static IEnumerable<byte> EmptyNumberOfDataValue()
        {
            return new byte[2];
        }

        internal static byte ValidateByteValue(int value)
        {
            try
            {
                // Convert.ToByte throws OverflowException outside 0 to 255, so 200 gives 200,
                // while 300 or -1 give 0.
                return Convert.ToByte(value);
            }
            catch (OverflowException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Empty starting address and number of data bytes.
        /// </summary>
        /// <returns>IEnumerable list of byte( 4 Bytes).</returns>
        internal static IEnumerable<byte> EmptyStartAddressAndNumberOfData()
        {
            // Returns four zero bytes, with the number-of-data placeholder ahead of the start
            // address.
            var parameters = new List<byte>();
            parameters.AddRange(EmptyNumberOfDataValue());
            parameters.AddRange(EmptyStartingAddress());
            return parameters.ToArray();
        }
    }
}
