/*
 * Collects parameter read and write requests, runs them against a device connection in rounds and
 * stores the results in a working copy. ExecuteAsync asks the bus mapping model for a job built
 * from both request lists and the working copy. It then loops: create transaction requests, send
 * them, log error responses, let the job map the responses back, and commit the working copy,
 * until the job needs no more transactions. On any exception it logs, marks every queued parameter
 * insecure with an error text, commits, and rethrows. Add requests before calling ExecuteAsync,
 * because the job is created from the lists when execution starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public class CommunicationJobAsync<TRequest, TResponse>
        where TRequest : TransactionRequest where TResponse : TransactionResponse
    {
        private readonly List<ParameterReadRequest> _parameterReadRequests;
        private readonly List<ParameterWriteRequest> _parameterWriteRequests;
        private readonly BusMappingModelBase _busMappingModel;
        private readonly SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy.IWorkingCopy _workingCopy;
        private readonly IDtmLogger _logger;
        /// <summary>
        /// Holds the current round's batch so MapTransactionResponses can pair each response with
        /// the request that produced it, and each round overwrites it.
        /// </summary>
        private FdtList<TransactionRequest> _requests;

        /// <summary>
        /// Communication job for async communication.
        /// </summary>
        /// <param name="busMappingModel">The bus mapping model.</param>
        /// <param name="workingCopy">The working copy.</param>
        /// <param name="logger">The logger.</param>
        public CommunicationJobAsync(BusMappingModelBase busMappingModel,
            SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy.IWorkingCopy workingCopy, IDtmLogger logger)
        {
            _busMappingModel = busMappingModel;
            _workingCopy = workingCopy;
            _logger = logger;
            _parameterReadRequests = new List<ParameterReadRequest>();
            _parameterWriteRequests = new List<ParameterWriteRequest>();
        }

        /// <summary>
        /// Adds the read request
        /// </summary>
        /// <param name="parameterReadRequest">The parameter read request.</param>
        public void AddReadRequest(ParameterReadRequest parameterReadRequest)
        {
            _parameterReadRequests.Add(parameterReadRequest);
        }

        /// <summary>
        /// Adds the write request.
        /// </summary>
        /// <param name="parameterWriteRequest">The parameter write request.</param>
        public void AddWriteRequest(ParameterWriteRequest parameterWriteRequest)
        {
            _parameterWriteRequests.Add(parameterWriteRequest);
        }

        /// <summary>
        /// Executes the communication.
        /// </summary>
        /// <param name="deviceConnection">The device connection.</param>
		/// <param name="progress">The object to report current progress of the communication state.</param>
		public async Task ExecuteAsync(
            IDeviceConnection<TRequest, TResponse> deviceConnection,
            IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            try
            {
                // Created once per execution, with read-only wrappers so the job cannot add to the
                // request lists.
                var busMappingJob =
                    _busMappingModel.CreateBusMappingJob(_parameterReadRequests.AsReadOnly(),
                        _parameterWriteRequests.AsReadOnly(),
                        _workingCopy);

                // The do-while runs at least one round, even when both request lists are empty.
                do
                {
                    _requests = busMappingJob.CreateTransactionRequests();
                    // Cast is lazy, so a request that is not a TRequest throws
                    // InvalidCastException only when the connection enumerates it.
                    var requests = _requests.Cast<TRequest>();
                    var responses = await deviceConnection.CommunicationRequestAsync(requests, cancellationToken)
                        .ConfigureAwait(false);

                    // Converted to an FdtList of the base response type, which is what the job's
                    // mapping method expects.
                    var transactionResponses = responses.ToFdtList<TResponse, TransactionResponse>();
                    MapTransactionResponses(transactionResponses, busMappingJob);
                } while (busMappingJob.NeedMoreTransactions);
            }
            catch (Exception exception)
            {
                _logger.LogError(this, exception, "Failed to communication with device.");
                // This also marks parameters whose responses were already mapped in earlier
                // rounds, because all queued ids are flagged.
                SetErrorInfoForRequests();

                // A bare throw rethrows the original exception with its stack trace after the
                // error state has been committed.
                throw;
            }
        }

        private void SetErrorInfoForRequests()
        {
            foreach (var request in _parameterReadRequests)
            {
                SetErrorInfo(request.ParameterId, "Internal Error.");
            }

            foreach (var request in _parameterWriteRequests)
            {
                SetErrorInfo(request.ParameterId, "Internal Error.");
            }

            // Committing here makes the insecure flags and error texts visible in the dataset even
            // though execution failed.
            _workingCopy.CommitChanges();
        }

        private void MapTransactionResponses(FdtList<TransactionResponse> responses, BusMappingJobBase busMappingJob)
        {
            // Only responses carrying error information are logged, but all responses, failed ones
            // included, are still passed to the job for mapping.
            LogErrorResponses(responses.Where(response => response.ErrorInformation != null));

            busMappingJob.MapTransactionResponses(responses, _requests);
            _workingCopy.CommitChanges();
        }

        private void LogErrorResponses(IEnumerable<TransactionResponse> errorResponses)
        {
            foreach (var response in errorResponses)
            {
                // Builds a message such as "DTM: label Error type: error Error Code: code Error
                // description: text."; the code and description parts are left out when they are
                // null or empty.
                var sb = new StringBuilder();

                sb.Append("DTM: ");
                sb.Append(response.ErrorInformation.DtmSystemGuiLabel);
                sb.Append(" Error type: ");
                sb.Append(response.ErrorInformation.Error);
                if (!string.IsNullOrEmpty(response.ErrorInformation.ErrorCode))
                {
                    sb.Append(" Error Code: ");
                    sb.Append(response.ErrorInformation.ErrorCode);
                }

                if (!string.IsNullOrEmpty(response.ErrorInformation.ErrorDescriptor))
                {
                    sb.Append(" Error description: ");
                    sb.Append(response.ErrorInformation.ErrorDescriptor);
                }

                sb.Append(".");

                _logger.LogError(this, sb.ToString());
            }
        }

        private void SetErrorInfo(string parameterId, string errorInfo)
        {
            // A linear search over all parameters; an id that is not found or is not an
            // OnlineValueParameter is skipped without error.
            var parameter =
                _workingCopy.ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == parameterId) as
                    OnlineValueParameter;
            if (parameter != null)
            {
                parameter.IsInsecure = true;
                parameter.ErrorInfo = errorInfo;
            }
        }
    }
}
