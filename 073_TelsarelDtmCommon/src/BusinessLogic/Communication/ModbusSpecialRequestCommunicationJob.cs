/*
 * Sends raw Modbus private requests to the device as one asynchronous DTM operation. Callers queue
 * byte arrays with AddPrivateRequest, then BeginExecute starts a ManualDtmOperation that gets a
 * connection, sends all queued requests in a single communication request and closes the
 * connection. Control passes through a chain of callbacks, from DoExecute to GetConnectionCallback
 * to CommunicationCallback to a CloseConnectionCallBack overload, ending with SetCompleted or
 * SetException on the operation that EndExecute waits on. The operation travels as the async state
 * through each Begin call, and _communicationReference, shared across callbacks, decides whether a
 * failure must close the connection first. Any response carrying error information fails the whole
 * job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public class ModbusSpecialRequestCommunicationJob
    {
        /// <summary>
        /// Used both as the operation group of the ManualDtmOperation and as the group it is
        /// started under.
        /// </summary>
        private const string CommunicationJobGroup = "CommunicationJob";

        private readonly BusMappingModelBase _busMappingModel;
        private readonly CommunicationProviderBase _communicationProvider;
        private readonly IWorkingCopy _workingCopy;
        private readonly IDtmComponent _dtmComponent;
        /// <summary>
        /// Passed to DtmOperation.Start; it decides how the DTM framework schedules the job.
        /// </summary>
        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Guid.Empty means no connection has been obtained in the current run.
        /// </summary>
        private Guid _communicationReference = Guid.Empty;
        /// <summary>
        /// Requests are never removed, so executing the same job again resends everything queued so
        /// far.
        /// </summary>
        private FdtList<TransactionRequest> _requests;
        private int _currentPercentComplete;
        private int _lastPercentComplete;

        /// <summary>
        /// Tells HandleException whether a connection has to be closed before the operation is
        /// failed.
        /// </summary>
        private enum ConnectionState
        {
            NoConnection = 0,
            ConnectionEstablished = 1
        }


        public ModbusSpecialRequestCommunicationJob(BusMappingModelBase busMappingModel,
        CommunicationProviderBase communicationProvider, IDtmComponent dtmComponent,
        DtmOperationExecutionType operationExecutionType)
        {
            _busMappingModel = busMappingModel;
            _communicationProvider = communicationProvider;
            _dtmComponent = dtmComponent;
            _operationExecutionType = operationExecutionType;
            _requests = new FdtList<TransactionRequest>();
        }

        /// <summary>
        /// Adds a private request.
        /// </summary>
        /// <param name="data">The byte array of the private request.</param>
        public void AddPrivateRequest(byte[] data)
        {
            // Each request gets a fresh GUID string as its Id, so queuing identical byte arrays
            // still gives distinct requests.
            var privateRequest = new ModbusPrivateRequest(data);
            privateRequest.Id = Guid.NewGuid().ToString();
            _requests.Add(privateRequest);
        }


        public IAsyncResult BeginExecute(AsyncCallback callback, ProgressCallback progress, object asyncState)
        {
            ManualDtmOperation result = new ManualDtmOperation(CommunicationJobGroup,
            delegate(ManualDtmOperation operation) { DoExecute(operation, progress, asyncState); }, callback, asyncState);

            // The operation is returned as the IAsyncResult, which lets EndExecute cast it back
            // and wait on it.
            _dtmComponent.DtmOperation.Start(CommunicationJobGroup, result, _operationExecutionType);

            return result;
        }

        public void EndExecute(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Wait();
        }


        private void DoExecute(ManualDtmOperation communicationJobOperation, ProgressCallback progress, object asyncState)
        {
            // Reset before connecting so that a failure in this run is never taken as having an
            // open connection from an earlier run.
            _communicationReference = Guid.Empty;

            try
            {
                // The operation is passed as async state and comes back as asyncResult.AsyncState
                // in the callbacks, which is how they find the operation to finish.
                _communicationProvider.BeginGetConnection(delegate(IAsyncResult asyncResult)
                {
                    GetConnectionCallback(asyncResult, progress, asyncState);
                }, communicationJobOperation);
            }
            catch (Exception ex)
            {
                _dtmComponent.Logger.LogError(this, ex, "Failed to connect to device.");
                // A synchronous failure to begin connecting means nothing was opened, so the
                // operation is failed directly.
                HandleException(communicationJobOperation, ex, ConnectionState.NoConnection);
            }
        }

        private void GetConnectionCallback(IAsyncResult asyncResult, ProgressCallback progress, object asyncState)
        {
            try
            {
                _communicationReference = _communicationProvider.EndGetConnection(asyncResult);

                _currentPercentComplete = 0;
                _lastPercentComplete = 0;

                // All queued requests go out in one call; the operation is forwarded again as
                // async state for CommunicationCallback.
                _communicationProvider.BeginCommunicationRequest(_requests, _communicationReference, null, delegate(IAsyncResult asyncRes)
                {
                    CommunicationCallback(asyncRes, progress, asyncState);
                }, asyncResult.AsyncState);
            }
            catch (Exception ex)
            {
                _dtmComponent.Logger.LogError(this, ex, "Failed to communication with device.");
                var communicationJobOperation = asyncResult.AsyncState as ManualDtmOperation;
                ConnectionState connectionState = ConnectionState.NoConnection;
                // If EndGetConnection threw, the reference is still Guid.Empty and nothing is
                // closed; if only BeginCommunicationRequest threw, the reference is set and the
                // connection is closed before failing.
                if (_communicationReference != Guid.Empty)
                {
                    connectionState = ConnectionState.ConnectionEstablished;
                }
                HandleException(communicationJobOperation, ex, connectionState);
            }
        }

        private void HandleException(ManualDtmOperation communicationJobOperation, Exception exception,
            ConnectionState connectionState)
        {
            // With a connection open, the original exception is reported only after the close
            // completes, from CloseConnectionCallBack.
            if (connectionState == ConnectionState.ConnectionEstablished)
            {
                try
                {
                    _communicationProvider.BeginCloseConnection(_communicationReference, delegate(IAsyncResult asyncResult)
                    {
                        CloseConnectionCallBack(asyncResult, communicationJobOperation, exception);
                    });
                }
                catch (Exception ex)
                {
                    _dtmComponent.Logger.LogError(this, ex, "Failed to close the connection.");
                    // If the close cannot even be started, it is logged and the operation fails at
                    // once with the original exception, not the close error.
                    if (communicationJobOperation != null)
                    {
                        communicationJobOperation.SetException(exception);
                    }
                }
            }
            else
            {
                communicationJobOperation?.SetException(exception);
            }
        }

        private void CommunicationCallback(IAsyncResult asyncResult, ProgressCallback progress, object asyncState)
        {
            try
            {
                _lastPercentComplete = _currentPercentComplete;

                var responses = _communicationProvider.EndCommunicationRequest(asyncResult);
                foreach (var r in responses)
                {
                    // The first response with error information aborts the loop; the outer catch
                    // then closes the connection and fails the operation with a generic "Error
                    // response" exception that carries no error details.
                    if (IsErrorTransactionResponse(r))
                    {
                        throw new Exception("Error response");
                    }
                }

                var communicationJobOperation = asyncResult.AsyncState as ManualDtmOperation;
                try
                {
                    // Success path: the operation is set completed only in the close callback,
                    // after the connection has been closed.
                    _communicationProvider.BeginCloseConnection(_communicationReference, delegate(IAsyncResult result)
                    {
                        CloseConnectionCallBack(result, communicationJobOperation);
                    });
                }
                catch (Exception ex)
                {
                    _dtmComponent.Logger.LogError(this, ex, "Failed to close the connection.");
                    // A close that cannot be started still completes the operation, so close
                    // failures never turn a successful exchange into a failed job.
                    communicationJobOperation?.SetCompleted();
                }
            }
            catch (Exception ex)
            {
                var communicationJobOperation = asyncResult.AsyncState as ManualDtmOperation;
                // Also covers a throwing EndCommunicationRequest; the connection is always treated
                // as open here, since the reference was set before sending.
                HandleException(communicationJobOperation, ex, ConnectionState.ConnectionEstablished);
            }
        }

        /// <summary>
        /// Failure variant: a close error is only logged, and the finally block always reports the
        /// earlier exception instead.
        /// </summary>
        private void CloseConnectionCallBack(IAsyncResult asyncResult, ManualDtmOperation communicationJobOperation, Exception exception)
        {
            try
            {
                _communicationProvider.EndCloseConnection(asyncResult);
            }
            catch (Exception ex)
            {
                _dtmComponent.Logger.LogError(this, ex, "Failed to close the connection.");
            }
            finally
            {
                if (communicationJobOperation != null)
                {
                    communicationJobOperation.SetException(exception);
                }
            }
        }

        /// <summary>
        /// Success variant: a close error is only logged, and the finally block still marks the
        /// operation completed.
        /// </summary>
        private void CloseConnectionCallBack(IAsyncResult asyncResult, ManualDtmOperation communicationJobOperation)
        {
            try
            {
                _communicationProvider.EndCloseConnection(asyncResult);
            }
            catch (Exception ex)
            {
                _dtmComponent.Logger.LogError(this, ex, "Failed to close the connection.");
            }
            finally
            {
                if (communicationJobOperation != null)
                {
                    communicationJobOperation.SetCompleted();
                }
            }
        }

        private void MapTransactionResponses(FdtList<TransactionResponse> responses)
        {
            LogErrorResponses(GetErrorResponses(responses));
        }

        private IEnumerable<TransactionResponse> GetErrorResponses(IEnumerable<TransactionResponse> responses)
        {
            var errorResponses = new FdtList<TransactionResponse>();
            foreach (var t in responses)
            {
                if (IsErrorTransactionResponse(t))
                {
                    errorResponses.Add(t);
                }
            }
            return errorResponses;
        }

        private bool IsErrorTransactionResponse(TransactionResponse transactionResponse)
        {
            // Any non-null ErrorInformation counts as an error, whatever its code or description.
            if (transactionResponse.ErrorInformation == null)
            {
                return false;
            }

            return true;
        }

        private void LogErrorResponses(IEnumerable<TransactionResponse> errorResponses)
        {
            foreach (var transactionResponse in errorResponses)
            {
                var stringBuilder = new StringBuilder();

                stringBuilder.Append("DTM: ");
                stringBuilder.Append(transactionResponse.ErrorInformation.DtmSystemGuiLabel);
                stringBuilder.Append(" Error type: ");
                stringBuilder.Append(transactionResponse.ErrorInformation.Error.ToString());

                if (!string.IsNullOrEmpty(transactionResponse.ErrorInformation.ErrorCode))
                {
                    stringBuilder.Append(" Error Code: ");
                    stringBuilder.Append(transactionResponse.ErrorInformation.ErrorCode);
                }

                if (!string.IsNullOrEmpty(transactionResponse.ErrorInformation.ErrorDescriptor))
                {
                    stringBuilder.Append(" Error description: ");
                    stringBuilder.Append(transactionResponse.ErrorInformation.ErrorDescriptor);
                }

                stringBuilder.Append(".");

                _dtmComponent.Logger.LogError(this, stringBuilder.ToString());
            }
        }

        private void SetErrorInfo(string parameterId, string errorInfo)
        {
            var parameter = _workingCopy.ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == parameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                parameter.IsInsecure = true;
                parameter.ErrorInfo = errorInfo;
            }
        }
    }
}
