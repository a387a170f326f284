using System.Collections.Generic;
using System.Linq;
using Telsarel.CANopen.DataTypes.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Create a CANopen message after CiA301 specification
    /// </summary>
    public class CanOpenFrame
    {
        /// <summary>
        /// The lazy singleton is not thread safe, and the shared protocolOptionFields is changed on
        /// every request, so concurrent frame building can mix the headers of two requests.
        /// </summary>
        private static CanOpenFrame instance;
        private readonly IProtocolOptionFields protocolOptionFields;

        private CanOpenFrame()
        {
            protocolOptionFields = new ProtocolOptionFields();
            // The counter byte is fixed at zero and is never changed by the shown code.
            protocolOptionFields.CounterByte = 0;
        }

        /// <summary>
        /// Gets the CANopen frame object.
        /// </summary>
        /// <value>
        /// The get CANopen frame.
        /// </value>
        public static CanOpenFrame GetCanOpenFrame
        {
            get
            {
                return instance ?? (instance = new CanOpenFrame());
            }
        }

        /// <summary>
        /// Gets the byte array for a SDO upload request.
        /// </summary>
        /// <param name="nodeId">The Node identifier.</param>
        /// <param name="request">The request.</param>
        /// <returns>A byte array with the data for the SDO upload request.</returns>
        public IEnumerable<byte> GetSdoUploadRequest(byte nodeId, CanOpenSdoUploadRequest request)
        {
            var requestList = new List<byte>();
            SdoAddressAndData sdoAddressAndData = new SdoAddressAndData(nodeId);
            // The option fields must be set before GetProtocolOptionControlField, because that
            // call writes out the header from their current state.
            protocolOptionFields.EncodedData = (CanOpenDefinitions.EncodedData)request.EncodedData;
            protocolOptionFields.ProtocolControl.EncodedDataOption = request.EncodedData != 0;
            requestList.AddRange(GetProtocolOptionControlField(CanOpenDefinitions.CanOpenType.SdoUpload));
            requestList.AddRange(sdoAddressAndData.CreateSdoUploadRequest(request.Index, request.SubIndex, request.Length, request.StartAddress));
            return requestList;
        }

        /// <summary>
        /// Gets the byte array for a SDO download request.
        /// </summary>
        /// <param name="nodeId">The Node identifier.</param>
        /// <param name="request">The request.</param>
        /// <returns>A byte array with the data for the SDO download request.</returns>
        public IEnumerable<byte> GetSdoDownloadRequest(byte nodeId, CanOpenSdoDownloadRequest request)
        {
            var requestList = new List<byte>();
            SdoAddressAndData sdoAddressAndData = new SdoAddressAndData(nodeId);
            protocolOptionFields.EncodedData = (CanOpenDefinitions.EncodedData)request.EncodedData;
            protocolOptionFields.ProtocolControl.EncodedDataOption = request.EncodedData != 0;
            requestList.AddRange(GetProtocolOptionControlField(CanOpenDefinitions.CanOpenType.SdoDownload));
            // The last argument is a constant 0, so the request's own start address is never used
            // for downloads.
            requestList.AddRange(sdoAddressAndData.CreateSdoDownloadRequest(request.Index, request.SubIndex, request.SdoData, request.Length, 0));
            return requestList;
        }

        /// <summary>
        /// Processes the SDO response and extracts the data.
        /// </summary>
        /// <param name="requestLength">Length of the request.</param>
        /// <param name="response">The response data.</param>
        /// <returns>Byte array with the data send by gateway.</returns>
        public byte[] GetSdoResponseData(int requestLength, byte[] response)
        {
            // The gateway echoes the request bytes first, so the payload starts right after them;
            // with a 10-byte request and a 14-byte response, bytes 10 to 13 are returned. A
            // response shorter than requestLength throws ArgumentException.
            List<byte> tmp = new List<byte>(response);
            return tmp.GetRange(requestLength, response.Length - requestLength).ToArray();
        }

        /// <summary>
        /// Gets the byte array for a SDO upload request.
        /// </summary>
        /// <param name="sdoUploadRequest">The SDO upload request.</param>
        /// <param name="nodeId">The node id.</param>
        /// <returns>A byte array with the data for the SDO upload request.</returns>
        public byte[] GetByteStreamFromTransactionRequest(CanOpenSdoUploadRequest sdoUploadRequest, byte nodeId)
        {
            return GetSdoUploadRequest(nodeId, sdoUploadRequest).ToArray();
        }

        /// <summary>
        /// Gets the byte array for a SDO download request.
        /// </summary>
        /// <param name="sdoDownloadRequest">The SDO download request.</param>
        /// <param name="nodeId">The node id.</param>
        /// <returns>A byte array with the data for the SDO download request.</returns>
        public byte[] GetByteStreamFromTransactionRequest(CanOpenSdoDownloadRequest sdoDownloadRequest, byte nodeId)
        {
            return GetSdoDownloadRequest(nodeId, sdoDownloadRequest).ToArray();
        }

        /// <summary>
        /// Determines if the CANopen datatype is used in the the transfered data.
        /// </summary>
        public bool IsSpecifiedDataTypeUsed(byte[] data)
        {
            // An empty array throws IndexOutOfRangeException; null gives false.
            return data != null && CanOpenDefinitions.SpecifiedDataType.Contains(data[0]);
        }

        /// <summary>
        /// Is used to create the CanOpen message stream for a CanOpen request.
        /// The request content is analyzed and the corresponding CanOpen messag stream is returned.
        /// </summary>
        /// <param name="requestType">Type of the request.</param>
        /// <param name="canOpenTransactionRequest">The can open transaction request.</param>
        /// <param name="nodeId">The node id.</param>
        /// <returns>
        /// A byte array with the CanOpen message
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">requestType</exception>
        public byte[] GetByteStreamFromTransactionRequest(CanOpenDefinitions.CanOpenType requestType, CanOpenTransactionRequest canOpenTransactionRequest, byte nodeId)
        {
            // Only SDO download and upload can be encoded; the casts throw when the request object
            // does not match requestType.
            switch (requestType)
            {
                case CanOpenDefinitions.CanOpenType.SdoDownload:
                    return GetSdoDownloadRequest(nodeId, (CanOpenSdoDownloadRequest)canOpenTransactionRequest).ToArray();
                case CanOpenDefinitions.CanOpenType.SdoUpload:
                    return GetSdoUploadRequest(nodeId, (CanOpenSdoUploadRequest)canOpenTransactionRequest).ToArray();
                default:
                    throw new System.ArgumentOutOfRangeException("requestType");
            }
        }

        private IEnumerable<byte> GetProtocolOptionControlField(CanOpenDefinitions.CanOpenType type)
        {
            var poCtl = new List<byte>();

            switch (type)
            {
                case CanOpenDefinitions.CanOpenType.SdoDownload:
                    // The access flag is set for writes (download) and cleared for reads (upload).
                    protocolOptionFields.ProtocolControl.AccessFlag = true;
                    break;
                case CanOpenDefinitions.CanOpenType.SdoUpload:
                    protocolOptionFields.ProtocolControl.AccessFlag = false;
                    break;
                default:
                    throw new CanOpenException("No definition of message type available");
            }

            poCtl.AddRange(protocolOptionFields.GetHeader());
            return poCtl;
        }
    }
}
