/*
 * Carries out collected parameter reads and writes against a device as a chain of asynchronous
 * provider calls. BeginExecute schedules a manual operation that only requests a connection. Its
 * callback has the bus mapping model turn the requests into transaction batches, and each
 * communication callback maps the responses into the working copy, then either sends the next
 * batch or closes the connection. Success is signalled after closing; any failure goes through
 * HandleException, which marks the requested parameters. Progress gives connecting the first 10
 * percent and communication the next 80, and CancelExecute cancels the operation and whichever
 * provider call is pending.
 */
namespace SydaRio.DtmManager.Communication
{
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.Parameter.Types.Online;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.ParameterExposure.AuditTrail;

    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// This class represents a communication job.
    /// </summary>
    public class CommunicationJob
    {
        /// <summary>
        /// Tells HandleException whether a connection reference was obtained, and so whether the
        /// connection must be closed before the operation is failed.
        /// </summary>
        private enum ConnectionState
        {
            NoConnection,
            ConnectionEstablished
        }
        /// <summary>
        /// Group name under which the operation is created and started on the DTM operation
        /// scheduler.
        /// </summary>
        private const string CommunicationJobGroup = "CommunicationJob";

        /// <summary>
        /// Share of overall progress given to opening the connection; a provider report of 50
        /// percent becomes 50 * 10 / 100 = 5.
        /// </summary>
        private const int PercentOfConnection = 10;
        /// <summary>
        /// Share given to the transaction exchange. Together with the connection's 10 this tops out
        /// at 90, and the last 10 comes from the 100 reported once the connection is closed.
        /// </summary>
        private const int PercentOfCommunication = 80;

        /// <summary>
        /// Guards the two pending provider results, which callbacks set and clear while
        /// CancelExecute reads them from the caller's thread.
        /// </summary>
        private readonly object _asyncResultLock = new object();
        private readonly List<ParameterReadRequest> _parameterReadRequests;
        private readonly List<ParameterWriteRequest> _parameterWriteRequests;
        /// <summary>
        /// Null when the job is built by the provider-based constructor.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;
        /// <summary>
        /// These three are set only by the provider-based constructor; otherwise they are null and
        /// the properties below fall back to the device model.
        /// </summary>
        private readonly BusMappingModelBase _busMappingModel;
        private readonly ICommunicationProvider _communicationProvider;
        private readonly Cynorix.Dtm.CommonComponent.Contract.IDtmComponent _dtmComponent;
        private readonly IWorkingCopy _workingCopy;
        private readonly DtmOperationExecutionType _operationExecutionType;
        private readonly ResourceToken _descriptionToken;

        /// <summary>
        /// Provider call still in progress, or null; CancelExecute uses these to cancel only what
        /// is pending.
        /// </summary>
        private IAsyncResult _connectionOperation;
        private IAsyncResult _communicationOperation;

        private FdtList<TransactionRequest> _transactionRequests;
        /// <summary>
        /// Reference returned by the provider for the open connection; Guid.Empty means none has
        /// been obtained, which decides whether an error path closes it.
        /// </summary>
        private Guid _communicationReference;
        /// <summary>
        /// Overall percentage reached before the current batch started; batch progress is added on
        /// top of it.
        /// </summary>
        private int _lastOverallPercentComplete;
        /// <summary>
        /// Last overall percentage reported during the current batch, copied into
        /// _lastOverallPercentComplete when the batch ends.
        /// </summary>
        private int _currentOverallPercentComplete;
        /// <summary>
        /// The bus mapping job's transaction-creation percentage at the end of the previous batch,
        /// so each batch is weighted only by the share it adds.
        /// </summary>
        private int _lastOverallTransactionsCreationPercent;

        /// <summary>
        /// Created per run only when audit trail is supported and writes exist; it is notified only
        /// on successful completion.
        /// </summary>
        private AuditTrailSender _auditTrailSender;
        #region public methods

        /// <summary>
        /// Initializes a new instance of the CommunicationJob class.
        /// </summary>
        /// <param name="deviceModel">Device model instance.</param>
        /// <param name="workingCopy">The working copy.</param>
        /// <param name="operationExecutionType">Describes the execution type of communication job.</param>
        public CommunicationJob(DeviceModelBase deviceModel, IWorkingCopy workingCopy,
            DtmOperationExecutionType operationExecutionType) :
            this(deviceModel, workingCopy, operationExecutionType, new ResourceToken(string.Empty))
        {

        }


        /// <summary>
        /// Initializes a new instance of the CommunicationJob class.
        /// </summary>
        /// <param name="deviceModel"> Device model instance.</param>
        /// <param name="workingCopy">The working copy.</param>
        /// <param name="operationExecutionType">Describes the execution type of communication job.</param>
        /// <param name="descriptionToken">the description token  of the communication job .</param>
        public CommunicationJob(DeviceModelBase deviceModel, IWorkingCopy workingCopy,
            DtmOperationExecutionType operationExecutionType, ResourceToken descriptionToken)
        {
            _deviceModel = deviceModel;
            _workingCopy = workingCopy;
            _operationExecutionType = operationExecutionType;
            _lastOverallPercentComplete = 0;
            _currentOverallPercentComplete = 0;
            _lastOverallTransactionsCreationPercent = 0;
            // Guid.Empty marks that no connection is open yet.
            _communicationReference = Guid.Empty;
            _descriptionToken = descriptionToken;
            _parameterReadRequests = new List<ParameterReadRequest>();
            _parameterWriteRequests = new List<ParameterWriteRequest>();
        }

        /// <summary>
        /// Initializes a job that reaches the device through the given provider (not the device
        /// model's), e.g. over a connection that is still being opened; no audit trail is sent.
        /// </summary>
        public CommunicationJob(BusMappingModelBase busMappingModel, ICommunicationProvider communicationProvider,
            IWorkingCopy workingCopy, Cynorix.Dtm.CommonComponent.Contract.IDtmComponent dtmComponent,
            DtmOperationExecutionType operationExecutionType)
            : this(null, workingCopy, operationExecutionType, new ResourceToken(string.Empty))
        {
            _busMappingModel = busMappingModel;
            _communicationProvider = communicationProvider;
            _dtmComponent = dtmComponent;
        }

        /// <summary>
        /// Each of these prefers the value given to the provider-based constructor and otherwise
        /// reads from the device model; with both null, access throws a NullReferenceException.
        /// </summary>
        private ICommunicationProvider CommunicationProvider => _communicationProvider ?? _deviceModel.CommunicationProvider;

        private BusMappingModelBase BusMappingModel => _busMappingModel ?? _deviceModel.BusMappingModel;

        private Cynorix.Dtm.CommonComponent.Contract.IDtmComponent DtmComponent => _dtmComponent ?? _deviceModel.DtmComponent;

        /// <summary>
        /// Checks the device model first because the provider-based constructor passes null for it.
        /// </summary>
        private bool IsSupportedAuditTrail => _deviceModel != null && _deviceModel.IsSupportedAuditTrail();

        /// <summary>
        /// Adds a parameter read request to a collection of parameter read requests.
        /// </summary>
        /// <param name="parameterReadRequest">The request to be added.</param>
        /// <remarks>
        /// This method is called by DTM Manager to specify that a operation should read parameter
        /// information from a device.
        /// </remarks>
        public void AddReadRequest(ParameterReadRequest parameterReadRequest)
        {
            // Requests are only collected here; they reach the bus mapping job when the connection
            // callback of a run creates it.
            _parameterReadRequests.Add(parameterReadRequest);
        }

        /// <summary>
        /// Adds a parameter write request to a collection of parameter write requests.
        /// </summary>
        /// <param name="parameterWriteRequest">The request to be added.</param>
        /// <remarks>
        /// This method is called by DTM Manager to specify that a operation should write parameter
        /// information to a device.
        /// </remarks>
        public void AddWriteRequest(ParameterWriteRequest parameterWriteRequest)
        {
            _parameterWriteRequests.Add(parameterWriteRequest);
        }

        /// <summary>
        /// Begins the execution of the communication job.
        /// </summary>
        /// <param name="callback">The delegate that is called when the execution operation is completed.</param>
        /// <param name="progress">Progress info.</param>
        /// <param name="asyncState"></param>
        public IAsyncResult BeginExecute(AsyncCallback callback,
            ProgressCallback progress, object asyncState)
        {
            // The lambda only starts the connection step and returns; the operation stays
            // incomplete until FinishExecute or SetException is called from a later callback.
            ManualDtmOperation communicationJobOperation =
                new ManualDtmOperation(
                CommunicationJobGroup,
                (operation, token) => DoExecute(operation, token, progress, asyncState),
                callback,
                asyncState);

            // Runs under the execution type given at construction; the returned object is the
            // handle that EndExecute and CancelExecute expect.
            DtmComponent.DtmOperation.Start(
                CommunicationJobGroup, communicationJobOperation, _operationExecutionType);
            return communicationJobOperation;
        }

        /// <summary>
        /// Ends the execution of the communication job.
        /// </summary>
        /// <param name="asyncResult">Reference to the communication operation.</param>
        /// <exception>
        /// <cref>Fdt.FdtInvalidReferenceException</cref>thrown if the asyncResult does not refer to the communication operation.
        /// </exception>
        public void EndExecute(IAsyncResult asyncResult)
        {
            // Only the object returned by BeginExecute is accepted; anything else is rejected
            // before any waiting.
            ManualDtmOperation manualDtmOperation = asyncResult as ManualDtmOperation;

            if (manualDtmOperation == null)
            {
                throw new FdtInvalidReferenceException(
                    "Invalid async result.");
            }

            // Blocks until a callback completes or fails the operation.
            manualDtmOperation.Wait();
        }

        /// <summary>
        /// Cancels the execution of the communication job asynchronously.
        /// </summary>
        /// <param name="asyncResult">Reference to the communication operation.</param>
        /// <exception>
        /// <cref>Fdt.FdtInvalidReferenceException</cref>thrown if the asyncResult does not refer to the communication operation.
        /// </exception>
        /// <remarks>
        /// This method is called by DTM Manager to specify that the operation should be terminated.
        /// </remarks>
        public void CancelExecute(IAsyncResult asyncResult)
        {
            ManualDtmOperation manualDtmOperation = asyncResult as ManualDtmOperation;
            if (manualDtmOperation == null)
            {
                throw new FdtInvalidReferenceException(
                    "Invalid async result.");
            }

            // Cancelling the operation alone does not stop a provider call already in flight; the
            // steps below cancel it, and later callbacks also stop at their next cancellation
            // check.
            manualDtmOperation.Cancel();

            // Each callback clears its own result before starting the next call, so a finished
            // call is not cancelled; the lock keeps this read in step with those updates.
            lock (_asyncResultLock)
            {
                if (_connectionOperation != null)
                {
                    CommunicationProvider.CancelGetConnection(_connectionOperation);
                }
                if (_communicationOperation != null)
                {
                    CommunicationProvider.CancelCommunicationRequest(
                        _communicationOperation);
                }
            }
        }

        #endregion

        #region private methods/callbacks

        private IAsyncResult ConnectionOperation
        {
            get
            {
                lock (_asyncResultLock)
                {
                    return _connectionOperation;
                }
            }
            set
            {
                lock (_asyncResultLock)
                {
                    _connectionOperation = value;
                }
            }
        }

        private IAsyncResult CommunicationOperation
        {
            get
            {
                lock (_asyncResultLock)
                {
                    return _communicationOperation;
                }
            }

            set
            {
                lock (_asyncResultLock)
                {
                    _communicationOperation = value;
                }
            }
        }

        #region start communication functionality

        /// <summary>
        /// Body of the scheduled operation; runs once per BeginExecute and returns as soon as the
        /// connection request is issued.
        /// </summary>
        private void DoExecute(ManualDtmOperation communicationJobOperation,
            DtmOperationCancellationToken token, ProgressCallback progress, object asyncState)
        {
            // Clears the connection reference and progress bookkeeping, so a second run of the
            // same job starts from zero.
            ResetState();
            // Built before any transaction runs, from the original values the write requests
            // carry.
            if (IsSupportedAuditTrail)
            {
                InitializeAuditTrailSender();
            }

            try
            {
                // A cancellation before connecting ends here; the catch marks every requested
                // parameter as failed and fails the operation without closing anything.
                token.ThrowIfCancellationRequested();
                // The provider calls GetConnectionCallback on completion and ConnectionProgress
                // while connecting.
                ConnectionOperation = CommunicationProvider.BeginGetConnection(
                    (asyncResult) => GetConnectionCallback(
                    asyncResult, communicationJobOperation, token, progress),
                    (progressInfo, state) => ConnectionProgress(
                    progressInfo, progress, state), asyncState);
            }
            catch (Exception exception)
            {
                DtmComponent.Logger.LogError(this, exception, "Failed to connect to device.");
                HandleException(communicationJobOperation, exception, ConnectionState.NoConnection);
            }
        }

        private void ResetState()
        {
            _communicationReference = Guid.Empty;
            _lastOverallTransactionsCreationPercent = 0;
            _currentOverallPercentComplete = 0;
            _lastOverallPercentComplete = 0;
        }

        private void GetConnectionCallback(IAsyncResult asyncResult, ManualDtmOperation communicationJobOperation,
            DtmOperationCancellationToken token, ProgressCallback progress)
        {
            try
            {
                // Cleared first, so a cancel arriving from now on does not target the finished
                // connection request.
                ConnectionOperation = null;
                _communicationReference =
                    CommunicationProvider.EndGetConnection(asyncResult);

                // Raises progress to the full connection share only if no connection progress was
                // recorded; a last report that gave 5 percent is kept as the base.
                if (_lastOverallPercentComplete == 0)
                {
                    _lastOverallPercentComplete = PercentOfConnection;
                }

                token.ThrowIfCancellationRequested();
                // The bus mapping model turns the read and write requests into a job that produces
                // transaction requests batch by batch and tracks its own creation percentage.
                BusMappingJobBase busMappingJob =
                    BusMappingModel.CreateBusMappingJob(
                    _parameterReadRequests.AsReadOnly(),
                    _parameterWriteRequests.AsReadOnly(),
                    _workingCopy);

                // The current batch is kept so MapTransactionResponses can hand the bus mapping
                // job the requests these responses answer.
                _transactionRequests = busMappingJob.CreateTransactionRequests();
                token.ThrowIfCancellationRequested();
                // The state passed to BeginExecute is forwarded to the provider and to progress
                // reports through the operation's AsyncState.
                CommunicationOperation =
                    CommunicationProvider.BeginCommunicationRequest(
                    _transactionRequests,
                    _communicationReference,
                    (progressInfo, state) =>
                        CommunicationProgress(progressInfo, progress,
                        busMappingJob, ((DtmOperation)communicationJobOperation).AsyncState),
                    (asyncRes) =>
                        CommunicationCallback(
                        asyncRes, busMappingJob, communicationJobOperation, token, progress),
                    ((DtmOperation)communicationJobOperation).AsyncState);
            }
            catch (Exception exception)
            {
                DtmComponent.Logger.LogError(this,
                    exception, "Failed to communication with device.");
                // A non-empty reference means EndGetConnection succeeded and the failure came
                // later, so the connection is closed before the operation is failed.
                ConnectionState connectionState = ConnectionState.NoConnection;
                if (_communicationReference != Guid.Empty)
                {
                    connectionState = ConnectionState.ConnectionEstablished;
                }

                HandleException(communicationJobOperation, exception, connectionState);
            }
        }

        /// <summary>
        /// Failure path for every step: writes the error text into each requested parameter,
        /// commits the working copy, then fails the operation, after closing the connection when
        /// one is open.
        /// </summary>
        private void HandleException(ManualDtmOperation communicationJobOperation,
            Exception exception, ConnectionState connectionState)
        {
            string errorInfo = "Internal error： " + exception.Message;
            foreach (ParameterReadRequest parameterReadRequest in _parameterReadRequests)
            {
                SetErrorInfo(parameterReadRequest.ParameterId, errorInfo);
            }
            foreach (ParameterWriteRequest parameterWriteRequest in _parameterWriteRequests)
            {
                SetErrorInfo(parameterWriteRequest.ParameterId, errorInfo);
            }
            // Commits the error marks; responses of earlier batches were already committed in
            // MapTransactionResponses.
            _workingCopy.CommitChanges();
            if (connectionState == ConnectionState.ConnectionEstablished)
            {
                try
                {
                    // The operation is failed from CloseConnectionCallBack once closing ends, with
                    // the original exception rather than any close error.
                    CommunicationProvider.BeginCloseConnection(
                        _communicationReference,
                        (asyncResult) => CloseConnectionCallBack(
                            asyncResult, communicationJobOperation, exception));
                }
                catch (Exception exp)
                {
                    // If closing cannot even start, the close error is only logged and the
                    // original exception still fails the operation.
                    DtmComponent.Logger.LogError(this, exp, "Failed to close the connection.");
                    if (communicationJobOperation != null)
                    {
                        communicationJobOperation.SetException(exception);
                    }
                }
            }
            else
            {
                if (communicationJobOperation != null)
                {
                    communicationJobOperation.SetException(exception);
                }
            }
        }

        private void CommunicationCallback(IAsyncResult asyncResult,
            BusMappingJobBase busMappingJob, ManualDtmOperation communicationJobOperation,
            DtmOperationCancellationToken token, ProgressCallback progress)
        {
            try
            {
                // Cleared before anything else, so a late cancel does not target the finished
                // request.
                CommunicationOperation = null;
                // Snapshots the batch just finished: its creation percentage and its overall
                // progress become the base for weighting the next batch.
                _lastOverallTransactionsCreationPercent = busMappingJob.PercentTransactionsCreation;
                _lastOverallPercentComplete = _currentOverallPercentComplete;

                FdtList<TransactionResponse> responses =
                    CommunicationProvider.EndCommunicationRequest(asyncResult);
                token.ThrowIfCancellationRequested();
                // Error responses are logged, and all responses are mapped and committed, before
                // NeedMoreTransactions is read.
                MapTransactionResponses(responses, busMappingJob);
                // Another batch reuses the same connection reference and this same callback,
                // looping until the bus mapping job reports no more transactions.
                if (busMappingJob.NeedMoreTransactions)
                {
                    token.ThrowIfCancellationRequested();
                    _transactionRequests = busMappingJob.CreateTransactionRequests();
                    token.ThrowIfCancellationRequested();
                    CommunicationOperation =
                        CommunicationProvider.BeginCommunicationRequest(
                        _transactionRequests,
                        _communicationReference,
                        (progressInfo, state) =>
                            CommunicationProgress(progressInfo, progress, busMappingJob,
                            ((DtmOperation)communicationJobOperation).AsyncState),
                        (asyncRes) =>
                            CommunicationCallback(asyncRes, busMappingJob,
                            communicationJobOperation, token, progress),
                        ((DtmOperation)communicationJobOperation).AsyncState);
                }
                else
                {
                    // All batches are done, so the connection is closed and the operation
                    // completed from CloseConnectionCallBack; if closing cannot start, the error
                    // is logged and the run still completes.
                    try
                    {
                        CommunicationProvider.BeginCloseConnection(
                            _communicationReference,
                            (asyncResult1) => CloseConnectionCallBack(
                                asyncResult1, communicationJobOperation, progress));
                    }
                    catch (Exception exception)
                    {
                        DtmComponent.Logger.LogError(this,
                            exception, "Failed to close the connection.");

                        FinishExecute(communicationJobOperation);
                    }
                }
            }
            catch (Exception exception)
            {
                DtmComponent.Logger.LogError(this,
                    exception, "Failed to communication with device.");
                // Any failure here happens after the connection was obtained, so HandleException
                // closes it.
                HandleException(communicationJobOperation,
                    exception, ConnectionState.ConnectionEstablished);
            }
        }

        /// <summary>
        /// Close handler for the failure path: a close error is only logged, and the operation is
        /// failed in finally with the original exception.
        /// </summary>
        private void CloseConnectionCallBack(IAsyncResult asyncResult,
            ManualDtmOperation communicationJobOperation, Exception exception)
        {
            try
            {
                CommunicationProvider.EndCloseConnection(asyncResult);
            }
            catch (Exception innerException)
            {
                DtmComponent.Logger.LogError(this,
                    innerException, "Failed to close the connection.");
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
        /// Close handler for the success path: reports 100 percent and completes the operation in
        /// finally, so a close error is logged but does not fail the run.
        /// </summary>
        private void CloseConnectionCallBack(IAsyncResult asyncResult,
            ManualDtmOperation communicationJobOperation, ProgressCallback progress)
        {
            try
            {
                CommunicationProvider.EndCloseConnection(asyncResult);
            }
            catch (Exception exception)
            {
                DtmComponent.Logger.LogError(this,
                    exception, "Failed to close the connection.");
            }
            finally
            {
                if (progress != null)
                {
                    progress(new ProgressInfo(100), ((DtmOperation)communicationJobOperation).AsyncState);
                }

                FinishExecute(communicationJobOperation);
            }
        }

        /// <summary>
        /// Scales provider connection progress into the first PercentOfConnection percent; a report
        /// of 80 becomes 80 * 10 / 100 = 8, which is also stored as the base for communication
        /// progress.
        /// </summary>
        private void ConnectionProgress(ProgressInfo connectionProgressInfo,
            ProgressCallback progressCallback, object asyncState)
        {
            if (progressCallback != null)
            {
                int connectionPerc = connectionProgressInfo.PercentComplete *
                    CommunicationJob.PercentOfConnection / 100;
                ProgressInfo progressInfo = new ProgressInfo(connectionPerc)
                                            {
                                                Message = connectionProgressInfo.Message
                                            };
                progressCallback(progressInfo, asyncState);
                _lastOverallPercentComplete = connectionPerc;
            }
        }

        /// <summary>
        /// Weights batch progress by the share of transaction creation this batch adds, scales it
        /// by PercentOfCommunication and adds the base, with integer division. Example: creation at
        /// 60 after a previous 0, base 10, provider at 50 gives 50 * 60 / 100 = 30, then 10 + 30 *
        /// 80 / 100 = 34; the batch at 100 gives 58, the next batch's base.
        /// </summary>
        private void CommunicationProgress(
            ProgressInfo<FdtList<TransactionResponse> > communicationProgressInfo,
            ProgressCallback progressCallback, BusMappingJobBase busMappingJob, object asyncState)
        {
            if (progressCallback != null)
            {
                int transactionConnectionPercent;
                transactionConnectionPercent =
                    communicationProgressInfo.PercentComplete *
                    (busMappingJob.PercentTransactionsCreation - _lastOverallTransactionsCreationPercent) /
                    100;

                int connectionPercent =
                    _lastOverallPercentComplete +
                    transactionConnectionPercent * CommunicationJob.PercentOfCommunication /
                    100;

                ProgressInfo progressInfo = new ProgressInfo(connectionPercent)
                                            {
                                                Message = communicationProgressInfo.Message
                                            };
                progressCallback(progressInfo, asyncState);
                // Recorded only when a callback exists; CommunicationCallback copies it into the
                // base at the end of the batch.
                _currentOverallPercentComplete = connectionPercent;
            }
        }

        private void MapTransactionResponses(FdtList<TransactionResponse> responses,
            BusMappingJobBase busMappingJob)
        {
            // Errors are only logged here; all responses, failed ones included, go to the bus
            // mapping job together with the requests they answer.
            LogErrorResponses(GetErrorResponses(responses));
            busMappingJob.MapTransactionResponses(responses, _transactionRequests);
            // Committed after each batch, so values from completed batches stay in the working
            // copy even if a later batch fails.
            _workingCopy.CommitChanges();
        }

        private IEnumerable<TransactionResponse> GetErrorResponses(
            IEnumerable<TransactionResponse> responses)
        {
            FdtList<TransactionResponse> errorResponses = new FdtList<TransactionResponse>();
            foreach (TransactionResponse transactionResponse in responses)
            {
                if (IsErrorTransactionResponse(transactionResponse))
                {
                    errorResponses.Add(transactionResponse);
                }
            }
            return errorResponses;
        }

        /// <summary>
        /// A response counts as failed exactly when it carries error information.
        /// </summary>
        private bool IsErrorTransactionResponse(TransactionResponse transactionResponse)
        {
            return transactionResponse.ErrorInformation != null;
        }

        /// <summary>
        /// Writes one log entry per failed response; code and description are added only when
        /// non-empty.
        /// </summary>
        private void LogErrorResponses(IEnumerable<TransactionResponse> errorResponses)
        {
            foreach (TransactionResponse transactionResponse in errorResponses)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("DTM: ");
                sb.Append(transactionResponse.ErrorInformation.DtmSystemGuiLabel);
                sb.AppendLine(" Error information: ");
                sb.Append(transactionResponse.ErrorInformation.Error.ToString());
                if (!string.IsNullOrEmpty(transactionResponse.ErrorInformation.ErrorCode))
                {
                    sb.AppendLine(" Error code: ");
                    sb.Append(transactionResponse.ErrorInformation.ErrorCode);
                }
                if (!string.IsNullOrEmpty(transactionResponse.ErrorInformation.ErrorDescriptor))
                {
                    sb.AppendLine(" Error description: ");
                    sb.Append(transactionResponse.ErrorInformation.ErrorDescriptor);
                }
                sb.Append(".");
                DtmComponent.Logger.LogError(this, sb.ToString());
            }
        }

        /// <summary>
        /// Only parameters found as OnlineValueParameter are marked; missing or other parameters
        /// are skipped without error.
        /// </summary>
        private void SetErrorInfo(string parameterId, string errorInfo)
        {
            OnlineValueParameter parameter =
                _workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineValueParameter;
            if (parameter != null)
            {
                parameter.IsInsecure = true;
                parameter.ErrorInfo = errorInfo;
            }
        }

        private void InitializeAuditTrailSender()
        {
            // Needs the device model, which also supplies the resource provider, and at least one
            // write; reads alone produce no audit trail.
            if (IsSupportedAuditTrail && _parameterWriteRequests.Count > 0)
            {
                List<Fdt.Frame.AuditTrail.ParameterDescription> originalValues
                    = new List<Fdt.Frame.AuditTrail.ParameterDescription>();
                foreach (ParameterWriteRequest request in _parameterWriteRequests)
                {
                    originalValues.Add(request.ParameterOriginalValue);
                }

                _auditTrailSender = new ParameterChangedAuditTrailSender(_workingCopy,
                    originalValues, DtmComponent, _deviceModel.ResourceProvider,
                    _descriptionToken,
                    true);
            }
        }

        /// <summary>
        /// Reached only on the success path; failures go through SetException and send no audit
        /// trail notification.
        /// </summary>
        private void FinishExecute(ManualDtmOperation operation)
        {
            if (IsSupportedAuditTrail && _auditTrailSender != null)
            {
                _auditTrailSender.SendAuditTrailNotification();
            }
            operation.SetCompleted();
        }
        #endregion

        #endregion
    }
}
