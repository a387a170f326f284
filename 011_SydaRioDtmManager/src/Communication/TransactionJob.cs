/*
 * Runs a list of transaction requests against a device as one operation started through the DTM
 * component's operation service. BeginExecute wraps DoTransaction in a ManualDtmOperation. From
 * there control passes through chained provider callbacks: get a connection, send the requests,
 * then close the connection. Each step either hands on to the next or ends the operation with a
 * result or an exception. The operation object rides along as the async state of the provider
 * calls, so each later callback can recover it. Every failure is logged, and once a connection
 * reference exists it is closed before the operation is completed.
 */
namespace SydaRio.DtmManager.Communication
{
    using System;
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

    /// <summary>
    /// Transaction job.
    /// </summary>
    public class TransactionJob
    {
        /// <summary>
        /// Used both as the operation group passed to Start and as the name of the operation
        /// itself.
        /// </summary>
        private const string TransactionJobGroup = "TransactionJob";
        private readonly CommunicationProviderBase _communicationProvider;
        private readonly IDtmComponent _dtmComponent;
        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionJob"/> class.
        /// </summary>
        /// <param name="communicationProvider">The communication provider.</param>
        /// <param name="dtmComponent">The DTM component.</param>
        /// <param name="operationExecutionType">Type of the operation execution.</param>
        public TransactionJob(CommunicationProviderBase communicationProvider, IDtmComponent dtmComponent, DtmOperationExecutionType operationExecutionType)
        {
            // Both collaborators are used from the provider callbacks, so a null here would only
            // surface later on another call path; rejecting it up front keeps failures at
            // construction.
            if (communicationProvider == null)
            {
                throw new ArgumentNullException("communicationProvider");
            }

            if (dtmComponent == null)
            {
                throw new ArgumentNullException("dtmComponent");
            }

            _communicationProvider = communicationProvider;
            _dtmComponent = dtmComponent;
            _operationExecutionType = operationExecutionType;
        }

        /// <summary>
        /// Begins the execute.
        /// </summary>
        /// <param name="requests">The requests.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>The async result.</returns>
        public IAsyncResult BeginExecute(FdtList<TransactionRequest> requests, AsyncCallback callback, ProgressCallback progress, object asyncState)
        {
            var transactionJobOperation = new ManualDtmOperation<FdtList<TransactionResponse>>(
                TransactionJobGroup,
                operation =>
                {
                    this.DoTransaction(operation, requests, progress, asyncState);
                },
                callback,
                asyncState);

            // The execution type chosen at construction decides how the operation service runs the
            // job; the operation is returned as the IAsyncResult the caller later gives to
            // EndExecute.
            _dtmComponent.DtmOperation.Start(TransactionJobGroup, transactionJobOperation, _operationExecutionType);
            return transactionJobOperation;
        }

        /// <summary>
        /// Ends the execute.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns>The transaction responses.</returns>
        /// <exception cref="System.ArgumentException">Could not interpret the asnyc result.</exception>
        public FdtList<TransactionResponse> EndExecute(IAsyncResult asyncResult)
        {
            var job = asyncResult as ManualDtmOperation<FdtList<TransactionResponse>>;
            // A null or foreign async result fails the type test and raises ArgumentException
            // instead of a NullReferenceException from the cast.
            if (!(asyncResult is ManualDtmOperation<FdtList<TransactionResponse>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return job.GetResult();
        }

        private void DoTransaction(ManualDtmOperation<FdtList<TransactionResponse>> operation, FdtList<TransactionRequest> requests, ProgressCallback progress, object asyncState)
        {
            try
            {
                // The operation is passed as the provider's state so GetConnectionCallback and
                // later CommunicationCallback can recover it from AsyncState. Only a synchronous
                // throw from BeginGetConnection is caught here; later failures are handled in the
                // callbacks.
                _communicationProvider.BeginGetConnection(c => this.GetConnectionCallback(c, requests, progress, asyncState), operation);
            }
            catch (Exception e)
            {
                _dtmComponent.Logger.LogError(this, e, "Failed to connect to device.");
                operation.SetException(e);
            }
        }

        private void GetConnectionCallback(IAsyncResult asyncResult, FdtList<TransactionRequest> requests, ProgressCallback progress, object asyncState)
        {
            // Starting at Guid.Empty lets StopTransactionJob tell whether a connection was
            // obtained; if EndGetConnection throws, the reference stays empty and no close is
            // attempted.
            Guid communicationReference = Guid.Empty;
            try
            {
                communicationReference = _communicationProvider.EndGetConnection(asyncResult);
                // The progress lambda ignores the provider's state and reports with the caller's
                // asyncState. The completion lambda captures communicationReference so the same
                // connection can be closed afterwards.
                _communicationProvider.BeginCommunicationRequest(
                    requests,
                    communicationReference,
                    (progressInfo, state) => this.CommunicationProgress(progressInfo, progress, asyncState),
                    (asyncRes) => CommunicationCallback(asyncRes, communicationReference),
                    asyncResult.AsyncState);
            }
            catch (Exception e)
            {
                _dtmComponent.Logger.LogError(this, e, "Failed to communication with device.");
                // The `as` cast yields null if the state is not the job operation; the completion
                // helpers check for null and then skip completing it.
                var transactionJobOperation = asyncResult.AsyncState as ManualDtmOperation<FdtList<TransactionResponse>>;
                StopTransactionJob(transactionJobOperation, e, communicationReference);
            }
        }

        private void CommunicationCallback(IAsyncResult asyncResult, Guid communicationReference)
        {
            var transactionJobOperation = asyncResult.AsyncState as ManualDtmOperation<FdtList<TransactionResponse>>;

            try
            {
                // EndCommunicationRequest supplies the responses that become the operation result
                // once the connection is closed.
                var transactionResult = _communicationProvider.EndCommunicationRequest(asyncResult);
                this.FinishTransactionJob(transactionJobOperation, transactionResult, communicationReference);
            }
            catch (Exception e)
            {
                _dtmComponent.Logger.LogError(this, e, "Failed to communication with device.");
                StopTransactionJob(transactionJobOperation, e, communicationReference);
            }
        }

        /// <summary>
        /// Copies PercentComplete and Message into a ProgressInfo and reports it at once with the
        /// caller's asyncState; when no callback was supplied, progress is silently dropped.
        /// </summary>
        private void CommunicationProgress(ProgressInfo<FdtList<TransactionResponse>> progressInfo, ProgressCallback progressCallback, object asyncState)
        {
            if (progressCallback != null)
            {
                var fdtProgress = new ProgressCallback((o, s) =>
                {
                    if (progressCallback != null)
                    {
                        var fileProgressInfo = new ProgressInfo(progressInfo.PercentComplete)
                        {
                            Message = progressInfo.Message
                        };

                        progressCallback(fileProgressInfo, s);
                    }
                });

                fdtProgress(progressInfo, asyncState);
            }
        }

        /// <summary>
        /// Success path: the result is set only after the close completes. If BeginCloseConnection
        /// throws synchronously, the responses are still delivered directly, so a close failure
        /// never loses the data already read.
        /// </summary>
        private void FinishTransactionJob(ManualDtmOperation<FdtList<TransactionResponse>> transactionJobOperation, FdtList<TransactionResponse> transactionResult, Guid communicationReference)
        {
            try
            {
                _communicationProvider.BeginCloseConnection(
                    communicationReference,
                    asyncResult => CloseConnectionCallBack(asyncResult, transactionJobOperation, transactionResult));
            }
            catch (Exception e)
            {
                _dtmComponent.Logger.LogError(this, e, "Failed to close the connection.");
                if (transactionJobOperation != null)
                {
                    transactionJobOperation.SetResult(transactionResult);
                }
            }
        }

        /// <summary>
        /// Failure path: the original exception, not any close error, is what the operation ends
        /// with.
        /// </summary>
        private void StopTransactionJob(ManualDtmOperation<FdtList<TransactionResponse>> transactionJobOperation, Exception exception, Guid communicationReference)
        {
            // Stop processing communication request.
            if (communicationReference != Guid.Empty)
            {
                try
                {
                    // Closing first means the caller sees the exception only after the connection
                    // has been released or the release attempt has failed.
                    _communicationProvider.BeginCloseConnection(
                        communicationReference,
                        asyncResult => CloseConnectionCallBack(asyncResult, transactionJobOperation, exception));
                }
                catch (Exception e)
                {
                    _dtmComponent.Logger.LogError(this, e, "Failed to close the connection.");
                    if (transactionJobOperation != null)
                    {
                        transactionJobOperation.SetException(exception);
                    }
                }
            }
            else
            {
                // No connection reference was obtained, so there is nothing to close and the
                // exception is set immediately.
                if (transactionJobOperation != null)
                {
                    transactionJobOperation.SetException(exception);
                }
            }
        }

        /// <summary>
        /// Overload used on the success path. The finally block guarantees the operation completes
        /// with the responses even when EndCloseConnection throws; close errors are only logged.
        /// </summary>
        private void CloseConnectionCallBack(
            IAsyncResult asyncResult,
            ManualDtmOperation<FdtList<TransactionResponse>> transactionJobOperation,
            FdtList<TransactionResponse> transactionResult)
        {
            try
            {
                _communicationProvider.EndCloseConnection(asyncResult);
            }
            catch (Exception e)
            {
                _dtmComponent.Logger.LogError(this, e, "Failed to close the connection.");
            }
            finally
            {
                if (transactionJobOperation != null)
                {
                    transactionJobOperation.SetResult(transactionResult);
                }
            }
        }

        /// <summary>
        /// Overload used on the failure path, chosen by the Exception argument. As with the result
        /// overload, a close error is only logged and the operation still ends with the original
        /// exception.
        /// </summary>
        private void CloseConnectionCallBack(
            IAsyncResult asyncResult,
            ManualDtmOperation<FdtList<TransactionResponse>> transactionJobOperation,
            Exception exception)
        {
            try
            {
                _communicationProvider.EndCloseConnection(asyncResult);
            }
            catch (Exception e)
            {
                _dtmComponent.Logger.LogError(this, e, "Failed to close the connection.");
            }
            finally
            {
                if (transactionJobOperation != null)
                {
                    transactionJobOperation.SetException(exception);
                }
            }
        }
    }
}
