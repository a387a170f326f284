using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Fdt.Modbus;
using Telsarel.Datatypes.Cbx.Communication;
using ModbusConnectRequest = Cynorix.Communication.Modbus.ModbusConnectRequest;
using ModbusConnectResponse = Cynorix.Communication.Modbus.ModbusConnectResponse;
using ModbusDisconnectRequest = Cynorix.Communication.Modbus.ModbusDisconnectRequest;
using ModbusDisconnectResponse = Cynorix.Communication.Modbus.ModbusDisconnectResponse;
using ModbusExceptionResponse = Cynorix.Communication.Modbus.ModbusExceptionResponse;
using ModbusTransactionRequest = Cynorix.Communication.Modbus.ModbusTransactionRequest;
using ModbusTransactionResponse = Cynorix.Communication.Modbus.ModbusTransactionResponse;


namespace Telsarel.Dtm.Common.BusinessLogic.Communication.CbxAdapters
{
    /// <summary>
    /// Translate Modbus requests/responses to/from CBX_Mode requests/responses
    /// </summary>
    internal class ModbusToCbxTransformer : IModbusToCbxTransformer
    {
        private readonly string _deviceId;
        private readonly IModbusByteStreamConverter _modbusByteStreamConverter;

        public ModbusToCbxTransformer(string deviceId, IModbusByteStreamConverter modbusByteStreamConverter)
        {
            _deviceId = deviceId;
            _modbusByteStreamConverter = modbusByteStreamConverter;
        }

        /// <summary>
        /// Transforms a Modbus connect request into a CBX_Mode connect request
        /// </summary>
        /// <param name="request">the Modbus request which should be transformed</param>
        /// <returns>the transformed CBX_Mode connect request</returns>
        public ConnectRequest TransformConnectRequest(ConnectRequest request)
        {
            // The cast throws InvalidCastException if the request is not a Modbus connect request.
            var modbusRequest = (ModbusConnectRequest)request;
            return new CbxConnectRequest(modbusRequest.DtmSystemTag, _deviceId);
        }

        /// <summary>
        /// Transforms a CBX_Mode connect repsonse into a Modbus connect response
        /// </summary>
        /// <param name="response">the CBX_Mode response which should be transformed</param>
        /// <returns>the transformed Modbus connect response</returns>
        public ConnectResponse TransformConnectResponse(ConnectResponse response)
        {
            var cbxResponse = (CbxConnectResponse)response;
            var modbusConnectResponse = new ModbusConnectResponse
                {
                    CommunicationReference = cbxResponse.CommunicationReference
                };
            return modbusConnectResponse;
        }

        /// <summary>
        /// Transforms a Modbus transaction request to a CBX_Mode transaction request
        /// </summary>
        /// <param name="request">the Modbus request which should be transformed</param>
        /// <returns>the CBX_Mode transaction request</returns>
        public FdtList<TransactionRequest> TransformCommunicationRequest(FdtList<TransactionRequest> request)
        {
            //create new fdt list containing transformed transaction requests
            var transformedTransactionRequests = new FdtList<TransactionRequest>();
            // One transformed request per input request, in the same order.
            transformedTransactionRequests.AddRange(request.Select(TransformTransactionRequest).ToList());
            return transformedTransactionRequests;
        }

        /// <summary>
        /// Transforms a CBX_Mode transaction response to a Modbus transaction response
        /// </summary>
        /// <param name="response">the CBX_Mode response which should be transformed</param>
        /// <returns>the transformed Modbus transaction response</returns>
        public FdtList<TransactionResponse> TransformCommunicationResponse(FdtList<TransactionResponse> response)
        {
            //check if all of the transaction responses have an error
            if (response.Cast<CbxTransactionResponse>().ToList().All(
                    transactionResponse => transactionResponse.ErrorInformation != null))
            {
                throw new FdtCommunicationErrorException();
            }

            //create new fdt list containing transformed transaction responses
            var transformedTransactionResponses = new FdtList<TransactionResponse>();
            transformedTransactionResponses.AddRange(response.Select(TransformTransactionResponse).ToList());
            return transformedTransactionResponses;
        }

        /// <summary>
        /// Transforms a Modbus disconnect request into a CBX_Mode disconnect request
        /// </summary>
        /// <param name="request">the Modbus disconnect request which should be transformed</param>
        /// <returns>the transformed CBX_Mode disconnect request</returns>
        public DisconnectRequest TransformDisconnectRequest(DisconnectRequest request)
        {
            var modbusRequest = (ModbusDisconnectRequest)request;
            return new CbxDisconnectRequest(modbusRequest.CommunicationReference, modbusRequest.AbortPendingTransactions);
        }

        public DisconnectResponse TransformDisconnectResponse(DisconnectResponse response)
        {
            return new ModbusDisconnectResponse(response.CommunicationReference);
        }

        private static string ConvertToHexString(byte[] data)
        {
            // Encodes bytes as a hex string, two characters per byte; Parse below is its inverse.
            return new System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary(data).ToString();
        }

        private static byte[] ConvertToByteArray(string data)
        {
            return System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary.Parse(data).Value;
        }

        /// <summary>
        /// Transforms a transaction request from Modbus to CBX_Mode
        /// </summary>
        private TransactionRequest TransformTransactionRequest(TransactionRequest request)
        {
            var modbusTransactionRequest = (ModbusTransactionRequest)request;
            // These initial values are replaced by the converter's out parameters.
            var responseLength = (uint?)null;
            //default timeout of Modbus transactions is 1 second
            var timeout = 1000u;
            var byteStream = _modbusByteStreamConverter.ConvertToByteStream(modbusTransactionRequest, out responseLength, out timeout);

            return new CbxTransactionRequest
            {
                Id = modbusTransactionRequest.Id,
                Data = ConvertToHexString(byteStream),
                ResponseLength = responseLength,
                Timeout = timeout
            };
        }

        /// <summary>
        /// Transforms a transaction response from CBX_Mode to Modbus
        /// </summary>
        private TransactionResponse TransformTransactionResponse(TransactionResponse response)
        {
            var cbxTransactionResponse = (CbxTransactionResponse)response;
            // No data means the device gave no payload, so an exception response carrying the
            // error information is returned instead of parsing.
            if (string.IsNullOrEmpty(cbxTransactionResponse.Data))
            {
                var errorResponse = new ModbusExceptionResponse
                    {
                        CommunicationReference = cbxTransactionResponse.CommunicationReference,
                        Id = cbxTransactionResponse.Id,
                        ErrorInformation = cbxTransactionResponse.ErrorInformation
                    };
                return errorResponse;
            }

            //convert transaction data
            var byteStream = ConvertToByteArray(cbxTransactionResponse.Data);
            var modbusTransactionResponse = _modbusByteStreamConverter.ConvertToModbusTransaction(byteStream);

            //set communication reference since this will not be set by the conversion method and reinitializes all properties
            modbusTransactionResponse.CommunicationReference = response.CommunicationReference;
            modbusTransactionResponse.Id = cbxTransactionResponse.Id;
            modbusTransactionResponse.ErrorInformation = cbxTransactionResponse.ErrorInformation;

            return modbusTransactionResponse;
        }
    }
}
