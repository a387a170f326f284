/*
 * Relays a child device's transactions through the parent's communication provider. Transaction
 * opens a parent connection, has a protocol mapping job turn child requests into parent requests,
 * and starts the send. CommunicationCallback maps the parent responses back and sends again while
 * the job reports NeedMoreTransactions. After the last round it closes the connection and sets the
 * responses as the operation's result. On any exception it logs, closes the connection if one was
 * opened, and sets the exception on the operation. Two percent fields, shared by the progress
 * handler and the callback, scale each round's progress into one overall figure and are reset at
 * each Transaction start.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.Communication.Gateway
{
    public abstract class GatewayChildCommunication : ChildCommunicationBase
    {
        /// <summary>
        /// Source of the communication provider, the protocol mapping factory and the logger used
        /// throughout.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;
        /// <summary>
        /// Last overall percent sent to the caller's progress callback; it becomes the base for the
        /// next round when a round completes.
        /// </summary>
        private int _currentPercentComplete;
        /// <summary>
        /// Overall percent at which the current round started; each round's progress is scaled from
        /// this value up to the job's PercentTransactionsCreation.
        /// </summary>
        private int _lastPercentComplete;

        /// <summary>
        /// deviceModel is dereferenced for the base call before it is stored, so a null model
        /// throws here.
        /// </summary>
        protected GatewayChildCommunication(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
            : base(deviceModel.DtmComponent.DtmOperation, operationExecutionType)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Gets the device model.
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        protected override void Transaction(ManualDtmOperation<FdtList<TransactionResponse>> operation,
                                            DtmOperationCancellationToken cancellationToken,
                                            string channelId,
                                            FdtList<TransactionRequest> requests,
                                            Guid communicationReference,
                                            ProgressCallback<FdtList<TransactionResponse>> progress)
        {
            // Guid.Empty means no parent connection was obtained, which tells StopTransaction not
            // to close anything.
            var parentCommReference = Guid.Empty;

            try
            {
                _currentPercentComplete = 0;
                _lastPercentComplete = 0;

                // EndGetConnection is called straight after the Begin call, so the parent
                // reference is in hand before any request is mapped.
                var result = DeviceModel.CommunicationProvider.BeginGetConnection(null, operation);
                parentCommReference = DeviceModel.CommunicationProvider.EndGetConnection(result);
                
                // One job is created per transaction; it keeps the id mappings and round state
                // that every later callback for this transaction reuses.
                var protocolMappingJob = _deviceModel.ProtocolMapping.CreateProtocolMappingJob(_deviceModel);
                var convertChildRequestsToParentRequests = protocolMappingJob.MapRequests(requests, communicationReference);
                // The operation goes in as async state so CommunicationCallback can recover it;
                // Transaction returns before any result exists, and the result is set later in the
                // callback chain.
                _deviceModel.CommunicationProvider.BeginCommunicationRequest(convertChildRequestsToParentRequests,
                                                                                parentCommReference,
                                                                                ((progressInfo, state) =>
                                                                                 CommunicationProgress(progressInfo, progress, protocolMappingJob)),
                                                                                asyncResult =>
                                                                                CommunicationCallback(asyncResult, progress, requests, protocolMappingJob, parentCommReference, communicationReference),
                                                                                operation);
            }
            catch (Exception ex)
            {
                _deviceModel.DtmComponent.Logger.LogError(this, ex, ex.Message);
                StopTransaction(operation, ex, parentCommReference);
            }
        }

        private void CommunicationCallback(IAsyncResult asyncResult,
                                           ProgressCallback<FdtList<TransactionResponse>> progress,
                                           FdtList<TransactionRequest> requests,
                                           ProtocolMappingJobBase protocolMappingJob,
                                           Guid parentCommReference,
                                           Guid childCommReference)
        {
            // The cast yields null if the state is not this operation type; StopTransaction and
            // FinishTransaction both skip the operation when it is null.
            var operation = asyncResult.AsyncState as ManualDtmOperation<FdtList<TransactionResponse>>;

            try
            {
                // Freezes the progress reached so far as the new base, so the next round's
                // progress continues from here instead of restarting at zero.
                _lastPercentComplete = _currentPercentComplete;

                var parentResponses = _deviceModel.CommunicationProvider.EndCommunicationRequest(asyncResult);
                var convertParentResponsesToChildResponses = protocolMappingJob.MapResponses(parentResponses, childCommReference);

                // For another round, the original child requests are mapped again, getting fresh
                // ids, and the responses mapped in this round are dropped; only the final round's
                // responses reach the result.
                if (protocolMappingJob.NeedMoreTransactions)
                {
                    var convertChildRequestsToParentRequests = protocolMappingJob.MapRequests(requests, childCommReference);
                    _deviceModel.CommunicationProvider.BeginCommunicationRequest(convertChildRequestsToParentRequests,
                                                                                    parentCommReference,
                                                                                    ((progressInfo, state) =>
                                                                                     CommunicationProgress(progressInfo, progress, protocolMappingJob)),
                                                                                    (asyncRes => CommunicationCallback(asyncRes, progress, requests, protocolMappingJob, parentCommReference, childCommReference)),
                                                                                    asyncResult.AsyncState
                                                                                    );
                }
                else
                {
                    FinishTransaction(operation, convertParentResponsesToChildResponses, parentCommReference);
                }
            }
            catch (Exception ex)
            {
                _deviceModel.DtmComponent.Logger.LogError(this, ex, ex.Message);
                StopTransaction(operation, ex, parentCommReference);
            }
        }

        /// <summary>
        /// Only reports when a callback exists; without one, _currentPercentComplete stays
        /// unchanged, so every round starts from 0.
        /// </summary>
        private void CommunicationProgress(ProgressInfo<FdtList<TransactionResponse>> progressInfo,
                                           ProgressCallback<FdtList<TransactionResponse>> progressCallback,
                                           ProtocolMappingJobBase protocolMappingJob)
        {
            if (progressCallback != null)
            {
                // Integer scaling, for example: last 20, PercentTransactionsCreation 60 and a
                // parent report of 50 give 20 + 50*(60-20)/100 = 40.
                var percentage = _lastPercentComplete + progressInfo.PercentComplete*(protocolMappingJob.PercentTransactionsCreation - _lastPercentComplete)/100;

                var newProgressInfo = new ProgressInfo<FdtList<TransactionResponse>>(percentage) {Message = progressInfo.Message};
                progressCallback(newProgressInfo, null);
                _currentPercentComplete = percentage;
            }
        }

        /// <summary>
        /// Closes the connection only when a reference was obtained, then reports the exception
        /// through the operation.
        /// </summary>
        private void StopTransaction(ManualDtmOperation<FdtList<TransactionResponse>> operation, Exception exception, Guid communicationReference)
        {
            if (communicationReference != Guid.Empty)
            {
                CloseConnection(communicationReference);
            }

            if (operation != null)
            {
                operation.SetException(exception);
            }
        }

        /// <summary>
        /// Close failures are logged and not rethrown, so the caller still goes on to set the
        /// operation's result or exception.
        /// </summary>
        private void CloseConnection(Guid communicationReference)
        {
            try
            {
                var result = _deviceModel.CommunicationProvider.BeginCloseConnection(communicationReference, null);
                _deviceModel.CommunicationProvider.EndCloseConnection(result);
            }
            catch (Exception ex)
            {
                _deviceModel.DtmComponent.Logger.LogError(this, ex, "Failed to close the connection.");
            }
        }

        /// <summary>
        /// The connection is closed before the result is set, so closing is already done by the
        /// time the operation completes.
        /// </summary>
        private void FinishTransaction(ManualDtmOperation<FdtList<TransactionResponse>> operation, FdtList<TransactionResponse> responses, Guid communicationReference)
        {
            CloseConnection(communicationReference);

            if (operation != null)
            {
                operation.SetResult(responses);
            }
        }
    }
}
