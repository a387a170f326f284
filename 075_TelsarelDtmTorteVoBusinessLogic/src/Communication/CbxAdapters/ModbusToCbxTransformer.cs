/*
 * Converts Modbus transactions to CBX ones and back. Each outgoing Modbus request is encoded to
 * bytes by the TorteVo converter, which also picks its timeout and expected reply length, and is
 * then sent as a hex string. Each CBX reply is parsed from hex and decoded back into a Modbus
 * response. Connect responses and disconnect requests carry over only their communication
 * reference and, for disconnect, the abort flag. Each transform casts its input to the expected
 * concrete type, so a message of any other type fails with InvalidCastException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using ConnectRequest = Cynorix.Communication.ConnectRequest;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication.CbxAdapters
{
    /// <summary>
    /// Wraps Modbus communication messages into CBX communication messages
    /// </summary>
    internal partial class ModbusToCbxTransformer : IModbusToCbxTransformer
    {
        private readonly string _deviceId;
        /// <summary>
        /// The TorteVo converter is used so that write and private requests get their own timeouts
        /// and response lengths.
        /// </summary>
        private readonly IModbusByteStreamConverter _modbusByteStreamConverter = new TorteVoModbusByteStreamConverter();

        public ModbusToCbxTransformer(string deviceId)
        {
            _deviceId = deviceId;
        }

        public ConnectResponse TransformConnectResponse(ConnectResponse response)
        {
            // Only the communication reference is carried over; any other data in the CBX response
            // is dropped.
            var cbxResponse = (CbxConnectResponse)response;
            
            var modbusResponse = new ModbusConnectResponse(); 
            modbusResponse.CommunicationReference = cbxResponse.CommunicationReference;
            return modbusResponse;
        }

        public FdtList<TransactionRequest> TransformCommunicationRequest(FdtList<TransactionRequest> request)
        {
            var fdtList = new FdtList<TransactionRequest>();
            // Order is preserved, so the nth CBX request matches the nth Modbus request and keeps
            // its Id.
            fdtList.AddRange(request.Select(TransformTransactionRequest).ToList());
            return fdtList;
        }

        public FdtList<TransactionResponse> TransformCommunicationResponse(FdtList<TransactionResponse> response)
        {
            // If every response carries error information, the whole exchange is treated as
            // failed. A single response without error information lets all of them through, and
            // the failed ones become exception responses. An empty list also throws, because All
            // is true when there are no elements.
            if (response.Cast<CbxTransactionResponse>().ToList().All(cbxtransactionResponses =>
                    cbxtransactionResponses.ErrorInformation != null))
                throw new FdtCommunicationErrorException();

            var responseList = new FdtList<TransactionResponse>();

            responseList.AddRange(response.Select(TransformTransactionResponse).ToList());

            return responseList;
        }

        public DisconnectRequest TransformDisconnectRequest(DisconnectRequest request)
        {
            var modbusDisconnectRequest = (ModbusDisconnectRequest)request;
            return new CbxDisconnectRequest(modbusDisconnectRequest.CommunicationReference,
                                            modbusDisconnectRequest.AbortPendingTransactions);
        }

        private static string ConvertToHexString(byte[] data)
        {
            // Gives two hex digits per byte; for example, the bytes 0x01 0x03 become "0103".
            var hex = new SoapHexBinary(data);
            return hex.ToString();
        }

        private static byte[] ConvertToByteArray(string data)
        {
            // Reverses ConvertToHexString.
            var hex = SoapHexBinary.Parse(data);
            return hex.Value;
        }

        private TransactionRequest TransformTransactionRequest(TransactionRequest request)
        {
            var modbusTransaction = (ModbusTransactionRequest)request;

            uint? responseLength;
            uint timeout;

            // The timeout and reply length come back alongside the bytes and are copied unchanged
            // into the CBX request.
            var byteStream = _modbusByteStreamConverter.ConvertToByteStream(modbusTransaction, out responseLength,
                                                                            out timeout);

            return new CbxTransactionRequest
                       {
                           Id = modbusTransaction.Id,
                           Data = ConvertToHexString(byteStream),
                           ResponseLength = responseLength,
                           Timeout = timeout
                       };
        }

        private TransactionResponse TransformTransactionResponse(TransactionResponse response)
        {
            var cbxTransactionResponse = (CbxTransactionResponse)response;

            // A null or empty payload leaves nothing to decode, so an exception response carries
            // the reference, Id and error information instead.
            if (string.IsNullOrEmpty(cbxTransactionResponse.Data))
            {
                var modbusExceptionResponse = new ModbusExceptionResponse();
                modbusExceptionResponse.CommunicationReference = cbxTransactionResponse.CommunicationReference;
                modbusExceptionResponse.Id = cbxTransactionResponse.Id;
                modbusExceptionResponse.ErrorInformation = cbxTransactionResponse.ErrorInformation;
                return modbusExceptionResponse;
            }

            var byteStream = ConvertToByteArray(cbxTransactionResponse.Data);
            var modbusTransactionResponse = _modbusByteStreamConverter.ConvertToModbusTransaction(byteStream);
            // These values are copied onto the decoded response, so a reply that has data still
            // keeps any error information it carried.
            modbusTransactionResponse.CommunicationReference = response.CommunicationReference;
            modbusTransactionResponse.Id = cbxTransactionResponse.Id;
            modbusTransactionResponse.ErrorInformation = cbxTransactionResponse.ErrorInformation;

            return modbusTransactionResponse;
        }
    }
}
