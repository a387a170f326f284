/*
 * Handles offline UI messages by delegating to a DtmManagerOfflineUiMessageHandler built over the
 * working copy, the resource provider and the datasets. Only ApplyChangesRequest is intercepted.
 * It is still processed by the inner handler first, and when its Apply flag is set, a working-copy
 * parameter-changed event is raised afterwards. All other requests, and Unregister, pass straight
 * through.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class CommonOfflineUiMessageHandler : IUiMessageHandler
    {
        private readonly IWorkingCopy _workingCopy;
        private readonly IEventAggregator _eventAggregator;
        private readonly IIdentificationDataService _identificationDataService;
        private readonly DtmManagerOfflineUiMessageHandler _dtmManagerOfflineUiMessageHandler;

        public CommonOfflineUiMessageHandler(IWorkingCopy workingCopy, IEventAggregator eventAggregator, IIdentificationDataService identificationDataService, IResourceProvider resourceProvider, OfflineParameterModel offlineDataset, IDataset dataset, Func<IResourceProvider, CultureInfo, UiMapper> uiMapperFactory)
        {
            _workingCopy = workingCopy;
            _eventAggregator = eventAggregator;
            _identificationDataService = identificationDataService;
            _dtmManagerOfflineUiMessageHandler = new DtmManagerOfflineUiMessageHandler(_workingCopy, resourceProvider, offlineDataset,
                dataset, uiMapperFactory);
        }

        /// <summary>
        /// Same as the other constructor, except that no UI mapper factory is passed to the inner
        /// handler.
        /// </summary>
        public CommonOfflineUiMessageHandler(IWorkingCopy workingCopy, IEventAggregator eventAggregator, IIdentificationDataService identificationDataService, IResourceProvider resourceProvider, OfflineParameterModel offlineDataset, IDataset dataset)
        {
            _workingCopy = workingCopy;
            _eventAggregator = eventAggregator;
            _identificationDataService = identificationDataService;
            _dtmManagerOfflineUiMessageHandler = new DtmManagerOfflineUiMessageHandler(_workingCopy, resourceProvider,
                offlineDataset, dataset);
        }

        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage,
            CancellationToken cancellationToken)
        {
            if (requestMessage is ApplyChangesRequest applyChangesRequest)
            {
                return HandleApplyChangesRequestAsync(applyChangesRequest, cancellationToken);
            }

            // Every message type other than ApplyChangesRequest goes to the inner handler
            // untouched.
            return _dtmManagerOfflineUiMessageHandler.ProcessMessageAsync(requestMessage, cancellationToken);
        }

        public void Unregister()
        {
            _dtmManagerOfflineUiMessageHandler.Unregister();
        }

        private async Task<DtmResponseMessage> HandleApplyChangesRequestAsync(ApplyChangesRequest applyChangesRequest,
	        CancellationToken cancellationToken)
        {
	        var baseResponse =
		        await _dtmManagerOfflineUiMessageHandler.ProcessMessageAsync(applyChangesRequest, cancellationToken).ConfigureAwait(false);
            // The event is raised only after the inner handler has returned and only when Apply is
            // set, so a request with Apply false produces no event. Null is passed as the
            // changed-parameter list, so no specific parameters are named.
            if (applyChangesRequest.Apply)
            {
                _eventAggregator.OnParameterChanged(null, DataSource.WorkingCopy, false, true, false);
            }

            // The inner handler's response is returned unchanged.
            return baseResponse;
        }
    }
}
