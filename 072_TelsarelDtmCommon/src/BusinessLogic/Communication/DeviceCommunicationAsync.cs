using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Support to write online parameters to the device using the passed device connection.
    /// </summary>
    /// <typeparam name="TRequest">The transaction request type.</typeparam>
    /// <typeparam name="TResponse">The transaction response type.</typeparam>
    public class DeviceCommunicationAsync<TRequest, TResponse> : IDeviceCommunicationAsync
        where TRequest : TransactionRequest where TResponse : TransactionResponse
    {
        private readonly OnlineParameterModel _onlineDataset;
        private readonly BusMappingModelBase _busMappingModel;
        private readonly IDtmLogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceCommunicationAsync{TRequest, TResponse}" /> class.
        /// </summary>
        /// <param name="onlineDataset">The online dataset.</param>
        /// <param name="busMappingModel">The bus mapping model.</param>
        /// <param name="logger">The logger.</param>
        public DeviceCommunicationAsync(OnlineParameterModel onlineDataset, BusMappingModelBase busMappingModel,
            IDtmLogger logger)
        {
            _onlineDataset = onlineDataset;
            _busMappingModel = busMappingModel;
            _logger = logger;
        }

        /// <summary>
        /// Writes online parameter to the device.
        /// </summary>
        /// <remarks>The device must be connected more ore less at the moment only manually.</remarks>
        /// <param name="deviceConnection">The device connection.</param>
        /// <param name="parameterIds">The parameter ids to be written.</param>
        /// <returns>An enumerable of parameter ids that can be written to the device.</returns>
        /// <exception cref="System.ArgumentException">Invalid device connection</exception>
        /// <exception cref="System.ArgumentNullException">parameterIds</exception>
        /// <exception cref="System.ArgumentException">None of the parameters is writable.</exception>
        public async Task<IEnumerable<string>> WriteParametersToDeviceAsync(IDeviceConnection deviceConnection,
            IEnumerable<string> parameterIds)
        {
            // The connection must match this class's request and response types. A non-generic or
            // differently typed connection is rejected.
            if (!(deviceConnection is IDeviceConnection<TRequest, TResponse> concreteDeviceConnection))
            {
                throw new ArgumentException("Invalid device connection", nameof(deviceConnection));
            }

            if (parameterIds == null)
            {
                throw new ArgumentNullException(nameof(parameterIds));
            }

            // Each call works on a fresh working copy, so its changes reach the dataset only
            // through its commits.
            var workingCopy = _onlineDataset.CreateWorkingCopy();

            // filter writeable parameters
            var writableParameters = parameterIds.Where(s =>
                {
                    // Unknown ids and non-online parameters are silently dropped, as are read-only
                    // ones.
                    var parameter = workingCopy.ParameterAccess.GetParameter(s) as OnlineValueParameter;
                    return parameter != null && parameter.IsWriteable;
                })
                .ToArray();

            // Throws instead of sending an empty job, so the caller can tell that nothing was
            // writable.
            if (writableParameters.Length == 0)
            {
                throw new ArgumentException("None of the parameters is writable.", nameof(parameterIds));
            }

            var communicationJob = new CommunicationJobAsync<TRequest, TResponse>(_busMappingModel, workingCopy, _logger);
            foreach (var parameterId in writableParameters)
            {
                communicationJob.AddWriteRequest(new ParameterWriteRequest { ParameterId = parameterId });
            }

            // There is no progress reporting and no cancellation. If communication fails, the
            // exception propagates after the parameters are marked insecure.
            await communicationJob.ExecuteAsync(concreteDeviceConnection, null, CancellationToken.None).ConfigureAwait(false);

            // Returns the ids that were attempted, not the ones confirmed by the device.
            return writableParameters;
        }

        /// <summary>
        /// Refreshes the online dataset with values from the device.
        /// </summary>
        /// <remarks>The device must be connected more ore less at the moment only manually or by setting communication off in the scan editor.</remarks>
        /// <param name="deviceConnection">The device connection.</param>
        /// <param name="parameterIds">The parameter ids that should be refreshed.</param>
        /// <exception cref="System.ArgumentException">Invalid device connection</exception>
        /// <exception cref="System.ArgumentNullException">parameterIds</exception>
        public async Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(IDeviceConnection deviceConnection,
            IEnumerable<string> parameterIds)
        {
            if (!(deviceConnection is IDeviceConnection<TRequest, TResponse> concreteDeviceConnection))
            {
                throw new ArgumentException("Invalid device connection", nameof(deviceConnection));
            }

            if (parameterIds == null)
            {
                throw new ArgumentNullException(nameof(parameterIds));
            }

            // The wrapper records committed changes so the ids that actually changed can be
            // returned.
            var workingCopy = new WorkingCopyWrapper(_onlineDataset.CreateWorkingCopy());
            var communicationJob = new CommunicationJobAsync<TRequest, TResponse>(_busMappingModel, workingCopy, _logger);
            // Unlike a write, zero readable ids is not an error; the job then runs with no
            // requests.
            foreach (var parameterId in parameterIds)
            {
                var onlineParameter = workingCopy.ParameterAccess.GetParameter(parameterId) as OnlineValueParameter;
                if (onlineParameter != null && onlineParameter.IsReadable)
                {
                    communicationJob.AddReadRequest(new ParameterReadRequest { ParameterId = parameterId });
                }
            }

            await communicationJob.ExecuteAsync(concreteDeviceConnection, null, CancellationToken.None).ConfigureAwait(false);

            // The result comes from the wrapper, so it includes parameters whose error info was
            // set and committed.
            return workingCopy.CommittedParameterChanges;
        }

        /// <summary>
        /// Refreshes the online dataset with values from the device.
        /// </summary>
        /// <remarks>The device must be connected more ore less at the moment only manually or by setting communication off in the scan editor.</remarks>
        /// <param name="deviceConnection">The device connection.</param>
        /// <param name="parameterId">The parameter id that should be refreshed.</param>
        /// <exception cref="System.ArgumentException">Invalid device connection</exception>
        public Task<IEnumerable<string>> RefreshOnlineDatasetFromDeviceAsync(IDeviceConnection deviceConnection,
            string parameterId)
        {
            // A null id becomes a one-element array, so no ArgumentNullException is thrown; the id
            // is then looked up and skipped if not found.
            return RefreshOnlineDatasetFromDeviceAsync(deviceConnection, new[] { parameterId });
        }
    }
}
