using Telsarel.CANopen.DataTypes.Communication;
using System.Runtime.Serialization;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="CanOpenTransactionRequest"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    public class CanOpenSdoUploadRequest : CanOpenTransactionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSdoUploadRequest"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenSdoUploadRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSdoUploadRequest"/> class.
        /// </summary>
        /// <param name="index">The Index of the object to be read</param>
        /// <param name="subIndex">The SubIndex of the object to be read</param>
        /// <param name="length">The SdoLength of the Transaction (optional)</param>
        /// <param name="startAddress">The SdoStartAddress of the Transaction (optional)</param>
        /// <param name="encodedData">The EncodedData of the Transaction (optional)</param>
        public CanOpenSdoUploadRequest(ushort index, byte subIndex, byte length = 0, byte startAddress = 0, byte encodedData = 0)
        {
            // Index and SubIndex are set through InitializeRequest. The last three arguments all
            // default to 0.
            InitializeRequest(index, subIndex);
            // Length is a byte, so an upload can ask for at most 255. Zero is the default.
            Length = length;
            StartAddress = startAddress;
            EncodedData = encodedData;
        }

        /// <summary>
        /// Gets or sets the SdoIndex which should be requested with the SdoUpload Transaction
        /// </summary>
        [DataMember(IsRequired = true)]
        public ushort Index { get; set; }

        /// <summary>
        /// Gets or sets the SdoSubIndex which should be requested with the SdoUpload Transaction
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte SubIndex { get; set; }

        /// <summary>
        /// Gets or sets the SdoLength which should be requested with the SdoUpload Transaction
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte Length { get; set; }

        /// <summary>
        /// Gets or sets the SdoStartAddress which should be requested with the SdoUpload Transaction
        /// </summary>
        [DataMember(IsRequired = false)]
        public byte StartAddress { get; set; }

        /// <summary>
        /// Gets or sets the SdoEncodedData which should be requested with the SdoUpload Transaction
        /// </summary>
        [DataMember(IsRequired = false)]
        public byte EncodedData { get; set; }

        /// <summary>
        /// Sets the index and subindex of the request.
        /// </summary>
        /// <param name="index">Index of the request</param>
        /// <param name="subIndex">SubIndex of the request</param>
        private void InitializeRequest(ushort index, byte subIndex)
        {
            // This is the only place in the class that sets the object address, apart from the
            // property setters.
            Index = index;
            SubIndex = subIndex;
        }
    }
}
