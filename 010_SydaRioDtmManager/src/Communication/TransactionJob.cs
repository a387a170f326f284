/*
 * Runs a list of transaction requests against a device as one asynchronous operation: it opens a
 * connection through the communication provider, sends the requests, closes the connection and
 * completes the operation with the responses or with the error. Each step is a Begin call whose
 * callback starts the next, and the ManualDtmOperation travels along as async state so every
 * callback can complete it. A connection reference of Guid.Empty marks that no connection was
 * obtained, which decides whether a close is attempted on failure. Errors while closing are only
 * logged and never change the operation's outcome.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.Communication
{
    public class TransactionJob
    {
        /// <summary>
        /// Used both as the operation name and as the group passed to DtmOperation.Start.
        /// </summary>
        private const string TransactionJobGroup = "TransactionJob";
        private readonly ICommunicationProvider _communicationProvider;
        private readonly IDtmComponent _dtmComponent;
        private readonly DtmOperationExecutionType _operationExecutionType;

        public TransactionJob(ICommunicationProvider communicationProvider, IDtmComponent dtmComponent,
                                     DtmOperationExecutionType operationExecutionType)
        {
            // Both collaborators are required; the execution type is passed through to
            // DtmOperation.Start unchecked.
            if (communicationProvider == null)
            {
                throw new ArgumentNullException(@"communicationProvider");
            }
            if (dtmComponent == null)
            {
                throw new ArgumentNullException(@"dtmComponent");
            }

            _communicationProvider = communicationProvider;
            _dtmComponent = dtmComponent;
            _operationExecutionType = operationExecutionType;
        }

        public IAsyncResult BeginExecute(FdtList<TransactionRequest> requests, AsyncCallback callback, ProgressCallback progress, object asyncState)
        {
            // This one-argument overload runs DoTransaction with the requests and the caller's
            // progress callback and state.
            var operation = new ManualDtmOperation<FdtList<TransactionResponse>>(TransactionJobGroup,
                                                                   operation1 => DoTransaction(operation1, requests, progress, asyncState),
                                                                   callback, asyncState);
            _dtmComponent.DtmOperation.Start(TransactionJobGroup, operation, _operationExecutionType);
            return operation;
        }

        public FdtList<TransactionResponse> EndExecute(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<FdtList<TransactionResponse>>;
            if (operation == null)
            {
                throw new ArgumentException(@"Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        private void DoTransaction(ManualDtmOperation<FdtList<TransactionResponse>> operation, FdtList<TransactionRequest> requests,
                                   ProgressCallback progress, object asyncState)
        {
            // The operation is the provider's async state, so GetConnectionCallback reads it back;
            // only a synchronous throw from BeginGetConnection lands in this catch.
            try
            {
                //--- Asynchronously create connection
                _communicationProvider.BeginGetConnection(asyncResult => GetConnectionCallback(asyncResult, requests, progress, asyncState), operation);
            }
            catch (Exception exception)
            {
                _dtmComponent.Logger.LogError(this, exception, @"Failed to connect to device.");
                // No connection exists yet, so the operation fails directly without any close.
                operation.SetException(exception);
            }
        }

        private void GetConnectionCallback(IAsyncResult asyncResult, FdtList<TransactionRequest> requests,
                                           ProgressCallback progress, object asyncState)
        {
            // Stays Guid.Empty if EndGetConnection throws, so StopTransactionJob then skips
            // closing.
            var communicationReference = Guid.Empty;
            try
            {
                communicationReference = _communicationProvider.EndGetConnection(asyncResult);
                
                // The operation is passed on as async state for CommunicationCallback; progress
                // reports carry the caller's asyncState, not the provider's state.
                _communicationProvider.BeginCommunicationRequest(requests, communicationReference,
                                                                 (progressInfo, state) => CommunicationProgress(progressInfo, progress, asyncState),
                                                                 asyncRes => CommunicationCallback(asyncRes, communicationReference),
                                                                 asyncResult.AsyncState);
            }
            catch (Exception exception)
            {
                _dtmComponent.Logger.LogError(this, exception, @"Failed to communication with device.");
                // If BeginCommunicationRequest threw, the reference is already set and the
                // connection is closed before the operation fails.
                var operation = asyncResult.AsyncState as ManualDtmOperation<FdtList<TransactionResponse>>;
                StopTransactionJob(operation, exception, communicationReference);
            }
        }

        private void CommunicationCallback(IAsyncResult asyncResult, Guid communicationReference)
        {
            // Read before the try so the catch can still fail the operation; if the state is not
            // the expected type it is null and completion is skipped.
            var transactionJobOperation = asyncResult.AsyncState as ManualDtmOperation<FdtList<TransactionResponse>>;

            try
            {
                var transactionResult = _communicationProvider.EndCommunicationRequest(asyncResult);
                FinishTransactionJob(transactionJobOperation, transactionResult, communicationReference);
            }
            catch (Exception exception)
            {
                _dtmComponent.Logger.LogError(this, exception, @"Failed to communication with device.");
                StopTransactionJob(transactionJobOperation, exception, communicationReference);
            }
        }

        /// <summary>
        /// Converts the provider's typed progress to a plain ProgressInfo, copying only percent and
        /// message; without a callback the report is dropped.
        /// </summary>
        private void CommunicationProgress(ProgressInfo<FdtList<TransactionResponse>> progressInfo, ProgressCallback progressCallback, object asyncState)
        {
            if (progressCallback != null)
            {
                var localProgressInfo = new ProgressInfo(progressInfo.PercentComplete) { Message = progressInfo.Message };
                progressCallback(localProgressInfo, asyncState);
            }
        }

        private void FinishTransactionJob(ManualDtmOperation<FdtList<TransactionResponse>> transactionJobOperation,
                                          FdtList<TransactionResponse> transactionResult, Guid communicationReference)
        {
            try
            {
                // The result is set only when the close finishes, in the CloseConnectionCallBack
                // overload chosen by the response-list argument.
                _communicationProvider.BeginCloseConnection(communicationReference,
                                                            asyncResult => CloseConnectionCallBack(asyncResult, transactionJobOperation, transactionResult));
            }
            catch (Exception exception)
            {
                _dtmComponent.Logger.LogError(this, exception, @"Failed to close the connection.");
                // A close that cannot even start still completes the operation with the responses.
                if (transactionJobOperation != null)
                {
                    transactionJobOperation.SetResult(transactionResult);
                }
            }
        }

        private void StopTransactionJob(ManualDtmOperation<FdtList<TransactionResponse>> transactionJobOperation,
                                        Exception exception, Guid communicationReference)
        {
            // Guid.Empty means no connection was opened, so there is nothing to close.
            if (communicationReference != Guid.Empty)
            {
                try
                {
                    _communicationProvider.BeginCloseConnection(communicationReference, asyncResult => CloseConnectionCallBack(asyncResult, transactionJobOperation, exception));
                }
                catch (Exception ex)
                {
                    _dtmComponent.Logger.LogError(this, ex, @"Failed to close the connection.");
                    if (transactionJobOperation != null)
                    {
                        // The operation reports the original error, not the close error.
                        transactionJobOperation.SetException(exception);
                    }
                }
            }
            else if (transactionJobOperation != null)
            {
                transactionJobOperation.SetException(exception);
            }
        }

        private void CloseConnectionCallBack(IAsyncResult asyncResult,
                                             ManualDtmOperation<FdtList<TransactionResponse>> transactionJobOperation,
                                             FdtList<TransactionResponse> transactionResult)
        {
            try
            {
                _communicationProvider.EndCloseConnection(asyncResult);
            }
            catch (Exception exception)
            {
                _dtmComponent.Logger.LogError(this, exception, @"Failed to close the connection.");
            }
            finally
            {
                // Runs whether or not the close succeeded, so a close error never replaces the
                // responses.
                if (transactionJobOperation != null)
                {
                    transactionJobOperation.SetResult(transactionResult);
                }
            }
        }

        /// <summary>
        /// Mirrors the overload above but finishes the operation with the original exception
        /// instead of a result.
        /// </summary>
        private void CloseConnectionCallBack(IAsyncResult asyncResult,
                                             ManualDtmOperation<FdtList<TransactionResponse>> transactionJobOperation,
                                             Exception exception)
        {
            try
            {
                _communicationProvider.EndCloseConnection(asyncResult);
            }
            catch (Exception ex)
            {
                _dtmComponent.Logger.LogError(this, ex, @"Failed to close the connection.");
            }
            finally
            {
                if (transactionJobOperation != null)
                {
                    // The original transaction error is reported even if closing also failed.
                    transactionJobOperation.SetException(exception);
                }
            }
        }
    }
}
