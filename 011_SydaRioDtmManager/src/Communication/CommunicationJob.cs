/*
 * Runs a batch of parameter reads and writes against a device as one scheduled, asynchronous
 * operation. Requests are collected first; BeginExecute then starts a ManualDtmOperation, and its
 * DoExecute only asks the provider for a connection. The rest happens in a chain of callbacks. The
 * connection callback builds a bus mapping job and sends its transaction requests. Each
 * communication callback maps the responses into the working copy and commits them, then sends
 * more requests while the job needs them, or closes the connection and completes the operation. On
 * any failure every requested online parameter is marked insecure, the connection is closed if one
 * was obtained, and the original exception is set on the operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace SydaRio.DtmManager.Communication
{
    public class CommunicationJob
    {
        /// <summary>
        /// Used both as the operation's name and as the group passed to the scheduler's Start.
        /// </summary>
        private const string CommunicationJobGroup = "CommunicationJob";

        private readonly List<ParameterReadRequest> _parameterReadRequests;
        private readonly List<ParameterWriteRequest> _parameterWriteRequests;
        private readonly BusMappingModelBase _busMappingModel;
        private readonly CommunicationProviderBase _communicationProvider;
        private readonly IWorkingCopy _workingCopy;
        private readonly IDtmComponent _dtmComponent;
        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Guid.Empty means no connection was obtained; the error path uses this to decide whether
        /// a connection must be closed.
        /// </summary>
        private Guid _communicationReference = Guid.Empty;

        /// <summary>
        /// The batch most recently sent, kept so that MapTransactionResponses can hand it to the
        /// mapping job next to its responses.
        /// </summary>
        private FdtList<TransactionRequest> _requests;
        /// <summary>
        /// Last progress value reported; it becomes the base of the next batch's range.
        /// </summary>
        private int _currentPercentComplete;
        /// <summary>
        /// Start of the progress range for the batch now in flight.
        /// </summary>
        private int _lastPercentComplete;

        public CommunicationJob(BusMappingModelBase busMappingModel, CommunicationProviderBase communicationProvider, IWorkingCopy workingCopy, IDtmComponent dtmComponent, DtmOperationExecutionType operationExecutionType)
        {

            _busMappingModel = busMappingModel;
            _communicationProvider = communicationProvider;
            _workingCopy = workingCopy;
            _dtmComponent = dtmComponent;
            _operationExecutionType = operationExecutionType;
            _parameterReadRequests = new List<ParameterReadRequest>();
            _parameterWriteRequests = new List<ParameterWriteRequest>();
        }


        /// <summary>
        /// The lists are read only when the connection callback builds the bus mapping job, so
        /// requests should be added before BeginExecute.
        /// </summary>
        public void AddReadRequest(ParameterReadRequest parameterReadRequest)
        {
            _parameterReadRequests.Add(parameterReadRequest);
        }

        public void AddWriteRequest(ParameterWriteRequest parameterWriteRequest)
        {
            _parameterWriteRequests.Add(parameterWriteRequest);
        }

        public IAsyncResult BeginExecute(AsyncCallback callback, ProgressCallback progress, object asyncState)
        {
            // DoExecute only starts the asynchronous chain and then returns; the operation
            // finishes later, when a callback calls SetCompleted or SetException on it.
            var communicationJobOperation = new ManualDtmOperation(CommunicationJobGroup,
                                                                  operation => DoExecute(operation, progress, asyncState),
                                                                  callback, asyncState);
            _dtmComponent.DtmOperation.Start(CommunicationJobGroup, communicationJobOperation, _operationExecutionType);
            return communicationJobOperation;
        }

        public void EndExecute(IAsyncResult asyncResult)
        {
            // A direct cast, so a result from any other source throws InvalidCastException.
            var asyncOperation = (ManualDtmOperation)asyncResult;
            // Blocks until the callback chain has completed the operation or set an exception on
            // it.
            asyncOperation.Wait();
        }

        private void DoExecute(ManualDtmOperation communicationJobOperation, ProgressCallback progress, object asyncState)
        {
            // Reset so that a failure before the connection callback is treated as having no
            // connection.
            _communicationReference = Guid.Empty;

            try
            {
                // The operation is passed as the async state, and later callbacks recover it from
                // AsyncState to complete it.
                _communicationProvider.BeginGetConnection(asyncResult => GetConnectionCallback(asyncResult, progress, asyncState), communicationJobOperation);
            }
            catch (Exception exception)
            {
                _dtmComponent.Logger.LogError(this, exception, "Failed to connect to device.");
                HandleException(communicationJobOperation, exception, ConnectionState.NoConnection);
            }
        }

        private void GetConnectionCallback(IAsyncResult asyncResult, ProgressCallback progress, object asyncState)
        {
            try
            {
                // Stored first, so that if a later step throws, the catch below knows a connection
                // exists and closes it.
                _communicationReference = _communicationProvider.EndGetConnection(asyncResult);

                // Progress restarts from zero for each execution.
                _currentPercentComplete = 0;
                _lastPercentComplete = 0;

                var busMappingJob = _busMappingModel.CreateBusMappingJob(_parameterReadRequests.AsReadOnly(), _parameterWriteRequests.AsReadOnly(), _workingCopy);
                _requests = busMappingJob.CreateTransactionRequests();

                // The operation arrives as asyncResult.AsyncState and is forwarded as state, so
                // the communication callback can find it again.
                _communicationProvider.BeginCommunicationRequest(_requests, _communicationReference, (progressInfo, state) => CommunicationProgress(progressInfo, progress, busMappingJob, asyncState), asyncRes => CommunicationCallback(asyncRes, busMappingJob, progress, asyncState), asyncResult.AsyncState);
            }
            catch (Exception exception)
            {
                _dtmComponent.Logger.LogError(this, exception, "Failed to communication with device.");
                var operation = asyncResult.AsyncState as ManualDtmOperation;
                ConnectionState connectionState = ConnectionState.NoConnection;
                // A non-empty reference means EndGetConnection succeeded, so the error path must
                // close the connection first.
                if (_communicationReference != Guid.Empty)
                {
                    connectionState = ConnectionState.ConnectionEstablished;
                }

                HandleException(operation, exception, connectionState);
            }
        }

        private void HandleException(ManualDtmOperation communicationJobOperation, Exception exception, ConnectionState connectionState)
        {
            // Every requested parameter is flagged, not only the ones that failed; SetErrorInfo
            // ignores parameters that are not OnlineValueParameter.
            foreach (var request in _parameterReadRequests)
            {
                SetErrorInfo(request.ParameterId, "Internal Error.");
            }

            foreach (var request in _parameterWriteRequests)
            {
                SetErrorInfo(request.ParameterId, "Internal Error.");
            }

            // With an open connection, the exception is delivered only after the close finishes,
            // through the three-argument CloseConnectionCallBack.
            if (connectionState == ConnectionState.ConnectionEstablished)
            {
                try
                {
                    _communicationProvider.BeginCloseConnection(_communicationReference, (asyncResult => CloseConnectionCallBack(asyncResult, communicationJobOperation, exception)));
                }
                catch (Exception ex)
                {
                    _dtmComponent.Logger.LogError(this, ex, "Failed to close the connection.");

                    // The original failure is reported, not the error from closing.
                    communicationJobOperation?.SetException(exception);
                }
            }
            else
            {
                communicationJobOperation?.SetException(exception);
            }
        }

        private void CommunicationCallback(IAsyncResult asyncResult, BusMappingJobBase busMappingJob, ProgressCallback progress, object asyncState)
        {
            try
            {
                // The progress reached by the finished batch becomes the base of the next batch's
                // range.
                _lastPercentComplete = _currentPercentComplete;
                
                FdtList<TransactionResponse> responses = _communicationProvider.EndCommunicationRequest(asyncResult);
                
                // Responses are mapped and the working copy committed after every batch, not only
                // at the end.
                MapTransactionResponses(responses, busMappingJob);

                // Each new batch is sent with the same callbacks, so this repeats until the
                // mapping job reports that no more transactions are needed.
                if (busMappingJob.NeedMoreTransactions)
                {
                    _requests = busMappingJob.CreateTransactionRequests();

                    _communicationProvider.BeginCommunicationRequest(_requests, _communicationReference, (progressInfo, state) => CommunicationProgress(progressInfo, progress, busMappingJob, asyncState), asyncRes => CommunicationCallback(asyncRes, busMappingJob, progress, asyncState), asyncResult.AsyncState);
                }
                else
                {
                    var operation = asyncResult.AsyncState as ManualDtmOperation;
                    try
                    {
                        // The two-argument overload completes the operation successfully once the
                        // connection is closed.
                        _communicationProvider.BeginCloseConnection(_communicationReference, result => CloseConnectionCallBack(result, operation));
                    }
                    catch (Exception ex)
                    {
                        _dtmComponent.Logger.LogError(this, ex, "Failed to close the connection.");

                        // A failure to close is only logged; the job still counts as successful.
                        operation?.SetCompleted();
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure while mapping or sending a follow-up batch happens after a connection
                // exists, so HandleException is told to close it.
                var operation = asyncResult.AsyncState as ManualDtmOperation;

                HandleException(operation, exception, ConnectionState.ConnectionEstablished);
            }
        }

        /// <summary>
        /// Errors from closing are logged and swallowed, and the finally block makes sure the
        /// original exception always reaches the operation.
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
                communicationJobOperation?.SetException(exception);
            }
        }

        /// <summary>
        /// Errors from closing do not turn a successful job into a failed one.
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
                communicationJobOperation?.SetCompleted();
            }
        }

        private void CommunicationProgress(ProgressInfo<FdtList<TransactionResponse>> progressInfo, ProgressCallback progressCallback, BusMappingJobBase busMappingJob, object asyncState)
        {
            if (progressCallback != null)
            {
                int progressBase;
                // Scales the batch's own percentage into the range from _lastPercentComplete up to
                // PercentTransactionsCreation. For example, last 20, creation 60 and batch 50%
                // give 20 + 50*40/100 = 40; with batch 33% it is 1320/100, which truncates to 13
                // and gives 33.
                progressBase = _lastPercentComplete + progressInfo.PercentComplete * (busMappingJob.PercentTransactionsCreation - _lastPercentComplete)/100;
                var convertedProgressInfo = new ProgressInfo(progressBase) { Message = progressInfo.Message };
                progressCallback(convertedProgressInfo, asyncState);

                // Updated only when a progress callback exists, so without one every batch range
                // starts at 0.
                _currentPercentComplete = progressBase;
            }
        }

        void MapTransactionResponses(FdtList<TransactionResponse> responses, BusMappingJobBase busMappingJob)
        {
            // Error responses are only logged here; they are still passed on to the mapping job
            // with the rest.
            LogErrorResponses(GetErrorResponses(responses));

            // _requests is the batch that was just sent, so responses are paired with the requests
            // that produced them.
            busMappingJob.MapTransactionResponses(responses, _requests);

            _workingCopy.CommitChanges();
        }

        IEnumerable<TransactionResponse> GetErrorResponses(IEnumerable<TransactionResponse> responses)
        {
            // A response counts as an error exactly when its ErrorInformation is not null.
            FdtList<TransactionResponse> errorResponses = new FdtList<TransactionResponse>();
            foreach (TransactionResponse response in responses)
            {
                if (IsErrorTransactionResponse(response))
                {
                    errorResponses.Add(response);
                }
            }
            return errorResponses;
        }

        private bool IsErrorTransactionResponse(TransactionResponse transactionResponse)
        {
            if (transactionResponse.ErrorInformation == null)
                return false;
            return true;
        }

        private void LogErrorResponses(IEnumerable<TransactionResponse> errorResponses)
        {
            foreach (TransactionResponse errorResponse in errorResponses)
            {
                // For example, "DTM: <label> Error type: <error> Error Code: <code> Error
                // description: <text>." The code and description parts are left out when they are
                // empty.
                var builder = new StringBuilder();
                builder.Append("DTM: ");
                builder.Append(errorResponse.ErrorInformation.DtmSystemGuiLabel);
                builder.Append(" Error type: ");
                builder.Append(errorResponse.ErrorInformation.Error.ToString());
                if (!string.IsNullOrEmpty(errorResponse.ErrorInformation.ErrorCode))
                {
                    builder.Append(" Error Code: ");
                    builder.Append(errorResponse.ErrorInformation.ErrorCode);
                }
                if (!string.IsNullOrEmpty(errorResponse.ErrorInformation.ErrorDescriptor))
                {
                    builder.Append(" Error description: ");
                    builder.Append(errorResponse.ErrorInformation.ErrorDescriptor);
                }
                builder.Append(".");

                _dtmComponent.Logger.LogError(this, builder.ToString());
            }
        }

        void SetErrorInfo(string parameterId, string errorInfo)
        {
            // Takes the first parameter with a matching Id; if none is found, or it is not an
            // OnlineValueParameter, nothing is changed.
            var onlineParameter = _workingCopy.ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == parameterId) as OnlineValueParameter;

            if (onlineParameter != null)
            {
                onlineParameter.IsInsecure = true;
                onlineParameter.ErrorInfo = errorInfo;
            }
        }

        /// <summary>
        /// Tells HandleException whether it must close the connection before setting the exception.
        /// </summary>
        private enum ConnectionState
        {
            NoConnection,
            ConnectionEstablished
        }
    }
}
