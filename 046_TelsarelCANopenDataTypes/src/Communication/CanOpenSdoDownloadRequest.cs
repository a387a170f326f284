using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Telsarel.CANopen.DataTypes.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="CanOpenTransactionRequest"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    public class CanOpenSdoDownloadRequest : CanOpenTransactionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSdoDownloadRequest"/> class.
        /// </summary>
        /// <param name="index">The Index</param>
        /// <param name="subIndex">The SubIndex</param>
        /// <param name="data">The data which should be downloadable to the device</param>
        /// <param name="encodedData">EncodedData of the SdoDownload</param>
        /// <param name="length">SdoLength of the SdoDownload (optional)</param>
        /// <param name="startAddress">SdoStartAddress of the SdoDownload (optional)</param>
        public CanOpenSdoDownloadRequest(ushort index, byte subIndex, byte[] data, byte encodedData, ushort length, ushort startAddress = 0)
        {
            // This type has no parameterless constructor. Length is required here, and only
            // startAddress is optional.
            Index = index;
            SubIndex = subIndex;
            // The array is kept by reference, not copied.
            SdoData = data;
            // Length, StartAddress and EncodedData are ushort, ushort and byte here, while the
            // upload request uses bytes for all three, so they have different ranges.
            Length = length;
            StartAddress = startAddress;
            EncodedData = encodedData;
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ushort Index { get; set; }

        /// <summary>
        /// Gets or sets the SubIndex.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte SubIndex { get; set; }

        /// <summary>
        /// Gets or sets the data to be SdoDownloaded.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "CanOpen Result is a byte array")]
        [DataMember(IsRequired = true)]
        public byte[] SdoData { get; set; }

        /// <summary>
        /// Gets or sets the SdoLength.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ushort Length { get; set; }

        /// <summary>
        /// Gets or sets the SdoStartAddress.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ushort StartAddress { get; set; }

        /// <summary>
        /// Gets or sets the EncodedData.
        /// </summary>
        [DataMember(IsRequired = false)]
        public byte EncodedData { get; set; }
    }
}
