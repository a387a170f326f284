/*
 * Builds the address block that follows the header in an SDO request. It holds the node byte, a
 * two-byte index, the subindex, a two-byte start address and a two-byte length, each two-byte
 * field written high byte first by CanOpenMessage.GetBytes. A download appends its data bytes
 * after the length.
 */
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    internal class SdoAddressAndData : CanOpenMessage
    {
        public SdoAddressAndData(int nodeId)
            : base(nodeId)
        {
        }

        internal IEnumerable<byte> CreateSdoUploadRequest(ushort index, byte subIndex, ushort length = 0x00, ushort startAddress = 0x00)
        {
            // A node id outside 0-255 is written as 0 instead of causing an exception.
            var frame = new List<byte> { CanOpenMessage.ValidateByteValue(NodeId) };
            frame.AddRange(CanOpenMessage.GetBytes(index));
            frame.Add(subIndex);
            frame.AddRange(CanOpenMessage.GetBytes(startAddress));
            ushort tempLength = length;
            frame.AddRange(CanOpenMessage.GetBytes(tempLength));

            return frame;
        }

        internal IEnumerable<byte> CreateSdoDownloadRequest(ushort index, byte subIndex, byte[] data, ushort length, ushort startAddress = 0x00)
        {
            var frame = new List<byte> { CanOpenMessage.ValidateByteValue(NodeId) };
            frame.AddRange(CanOpenMessage.GetBytes(index));
            frame.Add(subIndex);
            frame.AddRange(CanOpenMessage.GetBytes(startAddress));
            frame.AddRange(CanOpenMessage.GetBytes(length));
            // A null data array makes AddRange throw.
            frame.AddRange(data);
            return frame;
        }
    }
}
