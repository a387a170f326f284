/*
 * Converts Modbus traffic into CBX messages and back for one device id. Connect and disconnect
 * requests are rebuilt as CBX requests from their Modbus fields. Each transaction request is
 * serialised to bytes and wrapped in a CBX transaction, and each CBX response's bytes are parsed
 * back into a Modbus transaction. All conversions except the one for the disconnect response cast
 * their input to concrete types, so any other type throws InvalidCastException.
 */
using System.Linq;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.CbxAdapters
{
  class ModbusToCbxTransformer : ICbxTransformer
  {
    private readonly string _deviceId;
    private readonly IModbusByteStreamConverter _modbusByteStreamConverter = new ModbusByteStreamConverter();

    public ModbusToCbxTransformer(string deviceId)
    {
      _deviceId = deviceId;
    }

    /// <inheritdoc />
    public ConnectRequest TransformConnectRequest(ConnectRequest request)
    {
      // Only the DTM system tag is carried over from the Modbus request; the device id comes from
      // the constructor.
      return new CbxConnectRequest(((ModbusConnectRequest) request).DtmSystemTag, _deviceId);
    }

    /// <inheritdoc />
    public ConnectResponse TransformConnectResponse(ConnectResponse response)
    {
      var cbxConnectResponse = (CbxConnectResponse) response;

      // Only the communication reference survives into the Modbus response.
      return new ModbusConnectResponse { CommunicationReference = cbxConnectResponse.CommunicationReference };
    }
    /// <inheritdoc />
    public FdtList<TransactionRequest> TransformCommunicationRequest(FdtList<TransactionRequest> request)
    {
      var transformedRequests = new FdtList<TransactionRequest>();
      // Select keeps the order, so the Nth CBX request wraps the Nth Modbus request.
      transformedRequests.AddRange(request.Select(TransformTransactionRequest).ToList());
      return transformedRequests;
    }
    private TransactionRequest TransformTransactionRequest(TransactionRequest request)
    {
      var modbusRequest = (ModbusTransactionRequest)request;
      uint? _;
      var dataAsByteStream = _modbusByteStreamConverter.ConvertToByteStream(modbusRequest, out _);
      return new CbxModbusTransactionRequest { Id = modbusRequest.Id, Data = dataAsByteStream };
    }
    /// <inheritdoc />
    public FdtList<TransactionResponse> TransformCommunicationResponse(FdtList<TransactionResponse> response)
    {
      // If every response carries error information, the whole batch fails with a single
      // exception. All is true for an empty list, so an empty response list throws here too.
      if (response.ToList().All(transactionResponse => transactionResponse.ErrorInformation != null))
      {
        throw new FdtCommunicationErrorException();
      }

      var transformedResponses = new FdtList<TransactionResponse>();
      transformedResponses.AddRange(response.Select(TransformTransactionResponse).ToList());
      return transformedResponses;
    }
    private TransactionResponse TransformTransactionResponse(TransactionResponse response)
    {
      var cbxModbusTransactionResponse = (CbxModbusTransactionResponse) response;
      // A response that has an error but no data also throws, passing its error information along;
      // a response that has data keeps its error in the converted result.
      if (cbxModbusTransactionResponse.Data == null || cbxModbusTransactionResponse.Data.Length == 0)
      {
        throw new FdtCommunicationErrorException("The response from the CBX200 does not contain any data.")
              {
                OccuredError = cbxModbusTransactionResponse.ErrorInformation
              };
      }
      var dataAsByteStream = cbxModbusTransactionResponse.Data;
      var transactionResponse = _modbusByteStreamConverter.ConvertToModbusTransaction(dataAsByteStream);
      // Reference, id and error are taken from the CBX response and replace whatever the parsed
      // transaction held.
      transactionResponse.CommunicationReference = response.CommunicationReference;
      transactionResponse.Id = cbxModbusTransactionResponse.Id;
      transactionResponse.ErrorInformation = cbxModbusTransactionResponse.ErrorInformation;

      return transactionResponse;
    }

    /// <inheritdoc />
    public DisconnectRequest TransformDisconnectRequest(DisconnectRequest request)
    {
      var modbusDisconnectRequest = (ModbusDisconnectRequest) request;
      // The communication reference and the flag for aborting pending transactions are passed on
      // unchanged.
      return new CbxDisconnectRequest(modbusDisconnectRequest.CommunicationReference, modbusDisconnectRequest.AbortPendingTransactions);
    }

    public DisconnectResponse TransformDisconnectResponse(DisconnectResponse response)
    {
      // Disconnect responses need no conversion and are returned as received.
      return response;
    }
  }
}
