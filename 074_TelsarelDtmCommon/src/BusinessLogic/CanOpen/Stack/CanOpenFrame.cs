/*
 * Turns SDO upload and download request objects into the byte streams sent to a node, and strips
 * the echoed request prefix from a response. One lazily created instance owns a single
 * ProtocolOptionFields. Each call first writes the request's encoded data and the access bit into
 * that shared state, then serialises it as the header, followed by the node and address block from
 * SdoAddressAndData. Because that state persists across calls, a frame's header reflects what its
 * own call set plus any bits left set earlier.
 */
using System.Collections.Generic;
using System.Linq;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Protocol Control Byte as defined in the CAN in automation protocol
    /// with the reference CiA301 
    /// </summary>
    public class CanOpenFrame
    {
        private static CanOpenFrame instance;
        private readonly IProtocolOptionFields protocolOptionFields;

        private CanOpenFrame()
        {
            protocolOptionFields = new ProtocolOptionFields();
            protocolOptionFields.CounterByte = 0x00;
        }

        public static CanOpenFrame GetCanOpenFrame
        {
            get
            {
                // The instance is created on first access and reused for all later calls.
                return instance ?? (instance = new CanOpenFrame());
            }
        }

        public IEnumerable<byte> GetSdoUploadRequest(byte nodeId, CanOpenSdoUploadRequest request)
        {
            var frame = new List<byte>();
            var mailbox = new SdoAddressAndData(nodeId);

            // With EncodedDataOption set, the header is the control byte, the reserved 0x00 and
            // the encoded-data byte. For an upload the control byte is 0x02 (bit 6 only, weight
            // 2). So index 0x1018, subindex 1, start 0 and length 4 on node 5 give 02 00, the
            // encoded-data byte, then 05 10 18 01 00 00 00 04, provided the counter and network-id
            // bits are clear.
            protocolOptionFields.EncodedData = (CanOpenDefinitions.EncodedData)request.EncodedData;
            protocolOptionFields.ProtocolControl.EncodedDataOption = true;
            frame.AddRange(GetProtocolOptionControlField(CanOpenDefinitions.CanOpenType.SdoUpload));
            frame.AddRange(mailbox.CreateSdoUploadRequest(request.Index, request.SubIndex, request.Length, request.StartAddress));

            return frame;
        }

        public IEnumerable<byte> GetSdoDownloadRequest(byte nodeId, CanOpenSdoDownloadRequest request)
        {
            var frame = new List<byte>();
            var mailbox = new SdoAddressAndData(nodeId);

            // A download also sets the access bit (weight 1), which makes the control byte 0x03,
            // and the data bytes follow the length field.
            protocolOptionFields.EncodedData = (CanOpenDefinitions.EncodedData)request.EncodedData;
            protocolOptionFields.ProtocolControl.EncodedDataOption = true;
            frame.AddRange(GetProtocolOptionControlField(CanOpenDefinitions.CanOpenType.SdoDownload));
            frame.AddRange(mailbox.CreateSdoDownloadRequest(request.Index, request.SubIndex, request.SdoData, request.Length));

            return frame;
        }

        public byte[] GetSdoResponseData(int requestLength, byte[] response)
        {
            var responselist = new List<byte>(response);
            // Skips the first requestLength bytes and returns the rest; for example, a 12-byte
            // response with requestLength 8 yields its last 4 bytes. If requestLength exceeds the
            // response length, GetRange throws.
            return responselist.GetRange(requestLength, response.Length - requestLength).ToArray();
        }

        public byte[] GetByteStreamFromTransactionRequest(CanOpenSdoUploadRequest sdoUploadRequest, byte nodeId)
        {
            return GetSdoUploadRequest(nodeId, sdoUploadRequest).ToArray();
        }

        public byte[] GetByteStreamFromTransactionRequest(CanOpenSdoDownloadRequest sdoDownloadRequest, byte nodeId)
        {
            return GetSdoDownloadRequest(nodeId, sdoDownloadRequest).ToArray();
        }

        public bool IsSpecifiedDataTypeUsed(byte[] data)
        {
            // Null or empty input returns false instead of throwing.
            return data != null && data.Length > 0 && (CanOpenDefinitions.SpecifiedDataType.Contains(data[0]));
        }

        public byte[] GetByteStreamFromTransactionRequest(
            CanOpenDefinitions.CanOpenType requestType,
            CanOpenTransactionRequest canOpenTransactionRequest,
            byte nodeId)
        {
            // The casts throw InvalidCastException when the request object does not match
            // requestType.
            switch (requestType)
            {
                case CanOpenDefinitions.CanOpenType.SdoDownload:
                    return
                        GetSdoDownloadRequest(nodeId, (CanOpenSdoDownloadRequest)canOpenTransactionRequest).ToArray();
                case CanOpenDefinitions.CanOpenType.SdoUpload:
                    return GetSdoUploadRequest(nodeId, (CanOpenSdoUploadRequest)canOpenTransactionRequest).ToArray();
                default:
                    throw new System.ArgumentOutOfRangeException("requestType");
            }
        }

        private IEnumerable<byte> GetProtocolOptionControlField(CanOpenDefinitions.CanOpenType type)
        {
            var field = new List<byte>();
            // Sets or clears the access bit (BitArray index 7, weight 1) on the shared control;
            // any other type throws CanOpenException.
            switch (type)
            {
                case CanOpenDefinitions.CanOpenType.SdoDownload:
                    protocolOptionFields.ProtocolControl.AccessFlag = true;
                    break;
                case CanOpenDefinitions.CanOpenType.SdoUpload:
                    protocolOptionFields.ProtocolControl.AccessFlag = false;
                    break;
                default:
                    throw new CanOpenException("No definition of message type available");
            }

            field.AddRange(protocolOptionFields.GetHeader());
            return field;
        }
    }
}
