using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Telsarel.CANopen.DataTypes.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="CanOpenTransactionResponse"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    public class CanOpenSdoUploadResponse : CanOpenTransactionResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSdoUploadResponse"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenSdoUploadResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSdoUploadResponse"/> class.
        /// </summary>
        /// <param name="data">The SdoData received in the response message from the SdoUpload.</param>
        /// <param name="communicationReference">The communicationReference of the Layer</param>
        public CanOpenSdoUploadResponse(byte[] data, Guid communicationReference) : base(communicationReference)
        {
            // The array is kept by reference and may be null. Nothing checks it against the
            // requested Length.
            SdoData = data;
        }

        /// <summary>
        /// Gets the read sdo data
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "CanOpen Result is a byte array")]
        [DataMember(IsRequired = true)]
        public byte[] SdoData { get; set; }
    }
}
