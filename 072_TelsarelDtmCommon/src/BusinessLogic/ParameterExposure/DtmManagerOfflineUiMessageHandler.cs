/*
 * Serves offline UI requests against a working copy of parameters: reading control data, setting a
 * value, and committing or discarding the edits. Each request is handled synchronously and its
 * result wrapped in a task. Committed changes are saved into the offline dataset right away, and
 * Unregister discards any edits not yet committed.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;
using System.Collections.Generic;
using Fdt.Frame.Storage;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Implements a <see cref="IUiMessageHandler"/> for DTM Manager UI messages for offline use cases.
    /// </summary>
    internal class DtmManagerOfflineUiMessageHandler : IUiMessageHandler
    {
        private readonly IWorkingCopy _workingCopy;
        private readonly IResourceProvider _resourceProvider;
        private readonly OfflineParameterModel _offlineDataset;
        private readonly IDataset _dataset;
        /// <summary>
        /// Builds a UiMapper from a resource provider and culture and is called anew for each get
        /// or set request; the default factory uses the captured resourceProvider, the same
        /// instance the handlers pass in.
        /// </summary>
        private readonly Func<IResourceProvider, CultureInfo, UiMapper> _uiMapperFactory;

        /// <summary>
        /// Instantiates <see cref="DtmManagerOfflineUiMessageHandler"/>
        /// </summary>
        /// <param name="workingCopy">The working copy containing the parameters.</param>
        /// <param name="resourceProvider">Provides access to localized resources.</param>
        /// <param name="offlineDataset">The model required to save the offline dataset.</param>
        /// <param name="dataset">The dataset required to save the offline dataset.</param>
        public DtmManagerOfflineUiMessageHandler(IWorkingCopy workingCopy,
            IResourceProvider resourceProvider,
            OfflineParameterModel offlineDataset,
            IDataset dataset)
            : this(workingCopy, resourceProvider, offlineDataset, dataset,
            (provider, info) => new UiMapper(resourceProvider, info))
        {
        }

        public DtmManagerOfflineUiMessageHandler(IWorkingCopy workingCopy,
            IResourceProvider resourceProvider,
            OfflineParameterModel offlineDataset,
            IDataset dataset, Func<IResourceProvider, CultureInfo, UiMapper> uiMapperFactory)
        {
            _workingCopy = workingCopy;
            _resourceProvider = resourceProvider;
            _offlineDataset = offlineDataset;
            _dataset = dataset;
            _uiMapperFactory = uiMapperFactory;
        }

        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken)
        {
            try
            {
                // Exceptions from the synchronous work become a faulted task instead of being
                // thrown to the caller directly.
                return Task.FromResult(ProcessMessage(requestMessage));
            }
            catch (Exception e)
            {
                return Task.FromException<DtmResponseMessage>(e);
            }
        }

        public void Unregister()
        {
            // Discards edits that were not committed through an apply request.
            _workingCopy.UndoChanges();
        }


        private DtmResponseMessage ProcessMessage(DtmRequestMessage request)
        {
            if (request is GetControlDataRequest)
            {
                var getControlDataRequest = (GetControlDataRequest)request;
                return HandleGetControlDataRequest(getControlDataRequest);
            }
            if (request is SetControlDataRequest)
            {
                var setControlDataRequest = (SetControlDataRequest)request;
                return HandleSetControlDataRequest(setControlDataRequest);
            }
            if (request is ApplyChangesRequest)
            {
                var applyChangesRequest = (ApplyChangesRequest)request;
                return HandleApplyChangesRequest(applyChangesRequest);
            }

            // A null request or an unknown request type ends in NotImplementedException, naming
            // the type or "(null)".
            var requestMessageTypeName = request?.GetType().FullName ?? "(null)";
            throw new NotImplementedException($"The request of type {requestMessageTypeName} is not implemented in the DTM business logic.");
        }

        private DtmResponseMessage HandleSetControlDataRequest(SetControlDataRequest setControlDataRequest)
        {
            var parameterId = setControlDataRequest.Id;

            // The mapper is created with the current UI culture, so conversion follows the culture
            // at the time of the request.
            var uiConverter = _uiMapperFactory(_resourceProvider, CultureInfo.CurrentUICulture);
            // The value lands only in the working copy; it reaches the offline dataset once an
            // apply request commits it.
            uiConverter.ApplyParameterUiValue(_workingCopy.ParameterAccess, parameterId, setControlDataRequest.Value);
 
            return new SetControlDataResponse {Id = parameterId};
        }

        private DtmResponseMessage HandleGetControlDataRequest(GetControlDataRequest getControlDataRequest)
        {
            var uiConverter = _uiMapperFactory(_resourceProvider, CultureInfo.CurrentUICulture);
            var parameterInfos = new Dictionary<string, ParameterUiInfo>();

            foreach (var parameterId in getControlDataRequest.ParameterIds)
            {
                // Dictionary.Add throws if the request lists the same parameter ID twice.
                parameterInfos.Add(parameterId,uiConverter.GetControlData(_workingCopy.ParameterAccess, parameterId));
            }

            return new GetControlDataResponse
            {
                ParameterInfos = parameterInfos
            };
        }

        private DtmResponseMessage HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
        {
            var workingCopy = _workingCopy;
            if (applyChangesRequest.Apply)
            {
                // Commit comes before Save so that the saved dataset includes the edits.
                workingCopy.CommitChanges();
                _offlineDataset.Save(_dataset, true);
            }
            else
            {
                // Rejecting discards the edits, and nothing is saved.
                workingCopy.UndoChanges();
            }

            return new ApplyChangesResponse();
        }
    }
}
