namespace Telsarel.CBX200.Dtm.Communication
{
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm.CommonComponent.Contract;
    using System;
    using System.Diagnostics;
    using Unme.Common;
    using Telsarel.Datatypes.Cbx.Communication;
    using Telsarel.CBX200.Dtm.Shared;

    /// <summary>
    /// Passes raw serial requests from child drivers to the adapter's serial port; connect and
    /// disconnect only build replies and never open or close anything.
    /// </summary>
    public class CBXChildCommunication : IProtocolSpecificChildCommunication
    {
        private readonly DeviceModel _deviceModel;
        private readonly IDtmLogger _logger;


        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="deviceModel">Device model instance.</param>
        public CBXChildCommunication(DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
            _logger = _deviceModel.DtmComponent.Logger;
        }


        #region IProtocolSpecificChildCommunication Members

        /// <summary>
        /// Connects to the child.
        /// </summary>
        /// <param name="request">Connect request.</param>
        /// <param name="progress">Delegate that is used to pass back progress.</param>
        /// <param name="abortCallback">Delegate that is called when abort is requested.</param>
        /// <returns>Connect response.</returns>
        public ConnectResponse Connect(ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback)
        {
            return new CbxConnectResponse(request.DtmSystemTag);
        }


        /// <summary>
        /// Disconnects from the child.
        /// </summary>
        /// <param name="request">Disconnect request.</param>
        /// <param name="progress">Delegate that is used to pass back progress.</param>
        /// <returns>Disconnect response.</returns>
        public DisconnectResponse Disconnect(DisconnectRequest request, ProgressCallback progress)
        {
            return new CbxDisconnectResponse(request.CommunicationReference);
        }


        /// <summary>
        /// Transaction (non-connected, one shot).
        /// </summary>
        /// <param name="requests">List of input requests.</param>
        /// <param name="communicationReference">Device specific parameter, which has to be handled over by the DeviceModel implementation.</param>
        /// <param name="progress">Delegate that is used to pass back progress.</param>
        /// <returns>List of responses.</returns>
        public FdtList<TransactionResponse> Transaction(FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress)
        {
            FdtList<TransactionResponse> responses = new FdtList<TransactionResponse>();
            // Requests run in order and each adds one response, so responses line up with
            // requests; an unknown type throws and drops all responses already built.
            foreach (TransactionRequest request in requests)
            {
                if (request is CbxTransactionRequest)
                {
                    responses.Add(HandleCbxTransactionRequest(communicationReference, (CbxTransactionRequest)request));
                    continue;
                }
                if (request is CbxMultiTransactionRequest)
                {
                    responses.Add(HandleCbxMultiTransactionRequest(communicationReference, (CbxMultiTransactionRequest)request));
                    continue;
                }
                if (request is CbxChangeConnectionDetectionRequest)
                {
                    responses.Add(HandleCbxChangeConnectionDetectionRequest(communicationReference, (CbxChangeConnectionDetectionRequest)request));
                    continue;
                }
                if (request is CbxModbusTransactionRequest)
                {
                    responses.Add(HandleCbxModbusTransactionRequest(communicationReference, (CbxModbusTransactionRequest)request));
                    continue;
                }
                throw new ApplicationException("Cbx Transaction request is not implemented.");

            }
            return responses;
        }


        #endregion


        /// <summary>
        /// Subscribe or unsubscribe the event of connection detection from the serial port.
        /// </summary>
        /// <param name="communicationReference">Device specific parameter, which has to be handled over by the DeviceModel implementation.</param>
        /// <param name="transactionRequest">Request, that contains th enew settings</param>
        /// <returns>Returns the responsibility of the request</returns>
        private TransactionResponse HandleCbxChangeConnectionDetectionRequest(Guid communicationReference, CbxChangeConnectionDetectionRequest transactionRequest)
        {
            // Only the exact string "false" turns connection detection off; any other value, null
            // included, turns it on.
            if (transactionRequest.Data == "false")
            {
                _deviceModel.SerialPortAccessor.DoNoSubscribeToSerialPortEvents(true);
            }
            else
            {
                _deviceModel.SerialPortAccessor.DoNoSubscribeToSerialPortEvents(false);
            }
            return new CbxChangeConnectionDetectionResponse(communicationReference);
        }


        /// <summary>
        /// Write and read from the serial port using the transmited parameter.
        /// </summary>
        /// <param name="communicationReference">Device specific parameter, which has to be handled over by the DeviceModel implementation.</param>
        /// <param name="transactionRequest">Request, that contains the command and attributes.</param>
        /// <returns>Returns the responsibility of the request.</returns>
        private TransactionResponse HandleCbxTransactionRequest(Guid communicationReference, CbxTransactionRequest transactionRequest)
        {
            // Timing and timestamps are only for the log.
            Stopwatch sw = Stopwatch.StartNew();
            _logger.LogInfo(this, "[{0:H:mm:ss.fff}] BEGIN: Cbx Transaction Request", DateTime.Now);

            // Tries up to TransactionRetryCount times; each attempt writes the whole request again
            // and then reads.
            byte retryCount = 0;
            bool transactionSucceed = false;
            // Stays at this five-byte placeholder only if no attempt runs, which happens when the
            // retry count is zero.
            byte[] result = new byte[5];
            while (retryCount < _deviceModel.SerialPortAccessor.TransactionRetryCount && !transactionSucceed)
            {
                try
                {
                    retryCount++;
                    byte[] requestAsbyteArray = HelperFunctions.DecodeBytes(transactionRequest.Data);
                    _deviceModel.SerialPortAccessor.Write(requestAsbyteArray, 0, requestAsbyteArray.Length);
                    // A missing or zero ResponseLength reads until the timeout; otherwise exactly
                    // that many bytes are read.
                    result = (!transactionRequest.ResponseLength.HasValue || transactionRequest.ResponseLength == 0) ? HelperFunctions.ReadDataWithUnknownLength(transactionRequest.Timeout, transactionRequest.ResponseLength, _deviceModel.SerialPortAccessor) : HelperFunctions.ReadDataWithKnownLength(transactionRequest.Timeout, transactionRequest.ResponseLength.Value, _deviceModel.SerialPortAccessor);
                    _logger.LogInfo(this, "[{0:H:mm:ss.fff}] END: Cbx Transaction Request, Elapsed: {1}ms", DateTime.Now, sw.ElapsedMilliseconds);
                    transactionSucceed = true;
                }
                catch (Exception ex)
                {
                    // Failures are swallowed until the last attempt; "throw ex" then resets the
                    // stack trace to this line.
                    if (retryCount == _deviceModel.SerialPortAccessor.TransactionRetryCount)
                    {
                        throw ex;
                    }
                }
            }
            CbxTransactionResponse cbxTransactionResponse = new CbxTransactionResponse(communicationReference)
            {
                Id = transactionRequest.Id,
                Data = HelperFunctions.EncodeBytes(result)
            };
            return cbxTransactionResponse;
        }


        /// <summary>
        /// Write and read the serial port using the transmited parameters.
        /// </summary>
        /// <param name="communicationReference">Device specific parameter, which has to be handled over by the DeviceModel implementation.</param>
        /// <param name="transactionRequest">Request, that contains the command and attributes.</param>
        /// <returns>Returns the responsibility of the request.</returns>
        private TransactionResponse HandleCbxMultiTransactionRequest(Guid communicationReference, CbxMultiTransactionRequest transactionRequest)
        {
            // Each reply is encoded and the replies are joined with commas, then split again, so
            // the encoding must never produce a comma. With no input strings the result is one
            // empty string, not an empty array.
            string encodedCbxResult = "";
            bool isFirstReply = true;
            foreach (string s in transactionRequest.Data)
            {
                if (!isFirstReply)
                {
                    encodedCbxResult += ",";
                }
                isFirstReply = false;
                byte[] requestAsbyteArray = HelperFunctions.DecodeBytes(s);
                // No retries here: one failed write or read aborts the whole batch and loses
                // replies already read.
                _deviceModel.SerialPortAccessor.Write(requestAsbyteArray, 0, requestAsbyteArray.Length);
                byte[] cbxResult = (!transactionRequest.ResponseLength.HasValue || transactionRequest.ResponseLength == 0) ? HelperFunctions.ReadDataWithUnknownLength(transactionRequest.Timeout, transactionRequest.ResponseLength, _deviceModel.SerialPortAccessor) : HelperFunctions.ReadDataWithKnownLength(transactionRequest.Timeout, transactionRequest.ResponseLength.Value, _deviceModel.SerialPortAccessor);
                encodedCbxResult += HelperFunctions.EncodeBytes(cbxResult);
                
            }
            CbxMultiTransactionResponse cbxMultiTransactionResponse = new CbxMultiTransactionResponse(communicationReference)
            {
                Id = transactionRequest.Id,
                Data = encodedCbxResult.Split(',')
            };
            return cbxMultiTransactionResponse;
        }


        /// <summary>
        /// Write and read the serial port using the transmited parameters.
        /// </summary>
        /// <param name="communicationReference">Device specific parameter, which has to be handled over by the DeviceModel implementation.</param>
        /// <param name="transactionRequest">Request, that contains the command and attributes.</param>
        /// <returns>Returns the responsibility of the request.</returns>
        private CbxModbusTransactionResponse HandleCbxModbusTransactionRequest(Guid communicationReference, CbxModbusTransactionRequest transactionRequest)
        {
            Stopwatch sw = Stopwatch.StartNew();
            
            _logger.LogInfo(this, "[{0:H:mm:ss.fff}] BEGIN: Cbx Modbus Transaction Request", DateTime.Now);
            // The request data goes through SendCommand with a fresh ModbusHelper; the reply bytes
            // are returned unchanged to the child.
            byte[] cbxResult = _deviceModel.SerialPortAccessor.SendCommand(transactionRequest.Data, new ModbusHelper(), null);
            
            _logger.LogInfo(this, "[{0:H:mm:ss.fff}] END: Cbx Modbus Transaction Request, Elapsed: {1}ms", DateTime.Now, sw.ElapsedMilliseconds);
            CbxModbusTransactionResponse cbxModbusTransactionResponse = new CbxModbusTransactionResponse(communicationReference)
            {
                Id = transactionRequest.Id,
                Data = cbxResult
            };
            return cbxModbusTransactionResponse;
        }
    }
}
