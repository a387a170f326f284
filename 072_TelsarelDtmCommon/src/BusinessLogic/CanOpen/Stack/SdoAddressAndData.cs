using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Represents a message with promoted service.
    /// </summary>
    internal class SdoAddressAndData : CanOpenMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SdoAddressAndData"/> class.
        /// </summary>
        /// <param name="nodeId">The id of the slave node.</param>
        public SdoAddressAndData(int nodeId)
            : base(nodeId)
        {
        }

        /// <summary>
        /// This method is used to create a message with information to read an object.
        /// </summary>
        /// <param name="index">The index of the object.</param>
        /// <param name="subIndex">The sub index of the object.</param>
        /// <param name="startAddress">The start address of the object.</param>
        /// <param name="length">The length of the object.</param>
        /// <returns>
        /// A list of bytes which contains the index, subIndex, startAddress und length of an object.
        /// </returns>
        internal IEnumerable<byte> CreateSdoUploadRequest(ushort index, byte subIndex, ushort length = 0, ushort startAddress = 0x0000)
        {
            // Byte order is node id, index, sub index, start address, then length. The start
            // address comes before the length even though the parameter list names length first.
            var addressAndData = new List<byte> { ValidateByteValue(this.NodeId) };
            addressAndData.AddRange(GetBytes(index));
            addressAndData.Add(subIndex);
            addressAndData.AddRange(GetBytes(startAddress));
            addressAndData.AddRange(GetBytes(length));
            return addressAndData;
        }

        /// <summary>
        /// This method is used to create a message with information to write an object.
        /// </summary>
        /// <param name="index">The index of the object.</param>
        /// <param name="subIndex">The sub index of the object.</param>
        /// <param name="data">The data.</param>
        /// <param name="length">The length.</param>
        /// <param name="startAddress">The start address.</param>
        /// <returns>
        /// A list of bytes which contains the index, subIndex, startAddress and length of an object.
        /// </returns>
        internal IEnumerable<byte> CreateSdoDownloadRequest(ushort index, byte subIndex, byte[] data, ushort length, ushort startAddress = 0x0000)
        {
            // Same layout as the upload request, followed by the raw data. Length is written as
            // passed and is not compared with data.Length. A null data array makes AddRange throw.
            var addressAndData = new List<byte> { ValidateByteValue(this.NodeId) };
            addressAndData.AddRange(GetBytes(index));
            addressAndData.Add(subIndex);
            addressAndData.AddRange(GetBytes(startAddress));
            addressAndData.AddRange(GetBytes(length));
            addressAndData.AddRange(data);
            return addressAndData;
        }
    }
}
