using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Communication;

namespace SydaRio.DtmManager.Communication.Modbus
{
    /// <summary>
    /// Communication job for handling incoming modbus request messages.
    /// </summary>
    public class ModbusServiceCommunicationJob
    {
        #region Private Constants

        /// <summary>
        /// The communication job group name.
        /// </summary>
        private const string CommunicationJobGroup = "CommunicationJob";

        #endregion

        #region Private Fields

        /// <summary>
        /// Communication provider.
        /// </summary>
        private readonly ICommunicationProvider _communicationProvider;

        /// <summary>
        /// The instance of scheduler to schedule communication job.
        /// </summary>
        private readonly Cynorix.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController _scheduler;

        /// <summary>
        /// The queued modbus service requests.
        /// </summary>
        private readonly List<DtmUiMessages.Modbus.ModbusServiceRequest> _modbusServiceRequests;

        /// <summary>
        /// The lock object to manage to handle the queued requests.
        /// </summary>
        private readonly object _requestsLock = new object();

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor of ModbusServiceCommunicationJob
        /// </summary>
        /// <param name="communicationProvider">The communication provider.</param>
        /// <param name="scheduler">The scheduler.</param>
        public ModbusServiceCommunicationJob(ICommunicationProvider communicationProvider, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController scheduler)
        {
            // The provider and scheduler are stored without a null check; a null here only
            // surfaces later, when a job is started or connected.
            _communicationProvider = communicationProvider;
            _scheduler = scheduler;
            _modbusServiceRequests = new List<DtmUiMessages.Modbus.ModbusServiceRequest>();
        }

        /// <summary>
        /// Add a ModbusServiceRequest instance to queue.
        /// </summary>
        /// <param name="modbusServiceRequest">The instance to add.</param>
        public void AddModbusServiceRequest(DtmUiMessages.Modbus.ModbusServiceRequest modbusServiceRequest)
        {
            // Requests may be added from another thread while a job is building its transaction
            // list, so both sides take the same lock.
            lock (_requestsLock)
            {
                // Requests are removed once a job takes them, so each job sends only requests
                // added since the previous one.
                _modbusServiceRequests.Add(modbusServiceRequest);
            }
        }

        /// <summary>
        /// Queues the communication job.
        /// </summary>
        /// <param name="callback">The callback<see cref="AsyncCallback"/> of BeginExecute.</param>
        /// <param name="progress">The progress<see cref="ProgressCallback"/> of BeginExecute.</param>
        /// <param name="asyncState">The aysncState<see cref="object"/> of BeginExecute.</param>
        /// <returns>The IAsyncResult.</returns>
        public IAsyncResult BeginExecute(
            AsyncCallback callback,
            ProgressCallback progress,
            object asyncState)
        {
            // The operation completes only when SetResult or SetException is called from the
            // callback chain; returning from the delegate does not finish it.
            var asyncResult = new Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.ManualDtmOperation<IEnumerable<DtmUiMessages.Modbus.ModbusServiceResponse>>("ModbusServiceCommunicationJob", operation =>
            {
                DoExecute(operation, progress);
            }, callback, asyncState);

            // Starting is handed to the scheduler under the shared job group, so DoExecute runs
            // when the scheduler decides, not inside this call.
            _scheduler.Start(CommunicationJobGroup, asyncResult, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Default);
            return asyncResult;
        }

        /// <summary>
        /// Executes the end async.
        /// </summary>
        /// <param name="asyncResult">The aysncResult<see cref="IAsyncResult"/> of EndExecute.</param>
        /// <returns>The <see cref="IEnumerable{ModbusServiceResponse}"/> - Retruned the result.</returns>
        public IEnumerable<DtmUiMessages.Modbus.ModbusServiceResponse> EndExecute(IAsyncResult asyncResult)
        {
            // The cast throws if the result did not come from BeginExecute on this class;
            // GetResult returns the responses or the exception stored by the callbacks.
            return ((Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.ManualDtmOperation<IEnumerable<DtmUiMessages.Modbus.ModbusServiceResponse>>)asyncResult).GetResult();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Do the execution of communication job.
        /// </summary>
        /// <param name="context">The Async context.</param>
        /// <param name="progress">The progress<see cref="ProgressCallback"/></param>
        private void DoExecute(Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.ManualDtmOperation<IEnumerable<DtmUiMessages.Modbus.ModbusServiceResponse>> context, ProgressCallback progress)
        {
            // Only a synchronous failure of BeginGetConnection is caught here; later failures are
            // reported from GetConnectionCallback.
            try
            {
                // The operation is passed as async state so each callback can find it and complete
                // it.
                _communicationProvider.BeginGetConnection(GetConnectionCallback, context);
            }
            catch (Exception ex)
            {
                context.SetException(ex);
            }
        }

        /// <summary>
        /// Async callback of communication provider begin with GetConnection.
        /// </summary>
        /// <param name="asyncResult">The aysncResult<see cref="IAsyncResult"/></param>
        private void GetConnectionCallback(IAsyncResult asyncResult)
        {
            try
            {
                var connectionId = _communicationProvider.EndGetConnection(asyncResult);
                var modbusTransactionManager = new ModbusTransactionManager();
                FdtList<TransactionRequest> transactionRequests;
                // The list is copied into a new FdtList under the lock, so requests added
                // afterwards do not change the batch being sent.
                lock (_requestsLock)
                {
                    transactionRequests = modbusTransactionManager.CreateTransactionRequests(_modbusServiceRequests);
                    _modbusServiceRequests.Clear();
                }

                // The original async state is forwarded so CommunicationCallback receives the same
                // operation object.
                _communicationProvider.BeginCommunicationRequest(
                    transactionRequests,
                    connectionId,
                    null,
                    CommunicationCallback,
                    asyncResult.AsyncState);
            }
            catch (Exception ex)
            {
                // If the state is not the expected operation type, the exception is dropped and
                // the operation never completes.
                var operation = asyncResult.AsyncState as Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.ManualDtmOperation<IEnumerable<DtmUiMessages.Modbus.ModbusServiceResponse>>;
                if (operation != null)
                {
                    operation.SetException(ex);
                }
            }
        }

        /// <summary>
        /// Async callback of communication provider begin with CommunicationRequest.
        /// </summary>
        /// <param name="asyncResult">The aysncResult<see cref="IAsyncResult"/></param>
        private void CommunicationCallback(IAsyncResult asyncResult)
        {
            // The operation is read before the try block so both the failure path and the success
            // path can complete it.
            var operation = asyncResult.AsyncState as Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.ManualDtmOperation<IEnumerable<DtmUiMessages.Modbus.ModbusServiceResponse>>;
            IEnumerable<DtmUiMessages.Modbus.ModbusServiceResponse> modbusServiceResponse;

            try
            {
                var transactionResponses = _communicationProvider.EndCommunicationRequest(asyncResult);
                var modbusTransactionManager = new ModbusTransactionManager();
                modbusServiceResponse = modbusTransactionManager.MapTransactionResponseToResponseMessage(transactionResponses);
            }
            catch (Exception ex)
            {
                if (operation != null)
                {
                    operation.SetException(ex);
                }

                // Returning here keeps a failed operation from also getting a result.
                return;
            }

            if (operation != null)
            {
                operation.SetResult(modbusServiceResponse);
            }
        }

        #endregion
    }
}
