namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using System;
    using System.Linq;
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Network;
    using SydaRio.DtmManager.Custom;
    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.ParameterExposure;
    using Shared;
    using Shared.Messages;
    using Telsarel.Dtm.TorteVo.Shared;
    using IdentificationData = Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IdentificationData;

    /// <summary>
    /// Provides handling of offline ui messages for arrange DTM user guide and
    /// requests DTM to move mounting point added with add mounting point add-on.
    /// </summary>
    public class ArrangeUiMessageHandler : OfflineUiMessageHandlerBase
    {
        private readonly DeviceModel _deviceModel;
        private readonly IIdentificationDataService _identificationDataService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrangeUiMessageHandler"/> class.
        /// </summary>
        /// <param name="deviceModel">Device model of the device.</param>
        public ArrangeUiMessageHandler(DeviceModel deviceModel)
            : base(deviceModel)
        {
            _deviceModel = deviceModel;
            // Each handler creates its own identification service.
            _identificationDataService = new IdentificationDataService();
        }

        /// <summary>
        /// Initializes DTM ui request, reads out data needed for arrange DTM user guide.
        /// </summary>
        /// <param name="initializeDtmUiRequest">Initializes DTM Ui request.</param>
        /// <returns>Response containing device related data for arrange DTM user guide.</returns>
        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // The base response supplies the device name; the cast assumes the base returns an
            // InitializeDtmUiResponse.
            DtmResponseMessage response = base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);
            IdentificationData identificationData = _identificationDataService.GetIdentificationData(GetWorkingCopy(initializeDtmUiRequest.InvokeId).ParameterAccess);
            identificationData.DeviceName = ((InitializeDtmUiResponse)response).DeviceName;

            // A new extended response replaces the base one, carrying identification data and the
            // device name.
            return new ExtendedInitializeDtmUiResponse { IdentificationData = identificationData };
        }

        /// <summary>
        /// Processes requests from offline user guides.
        /// </summary>
        /// <param name="request">Offline ui request.</param>
        /// <param name="progressCallback">Callback for progress notification.</param>
        /// <returns>Request response.</returns>
        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is GetAvailableChildDtms)
            {
                GetAvailableChildDtmResponse getAvailableChildDtmResponse = new GetAvailableChildDtmResponse();
                // Returns the device model's current child list unchanged.
                foreach (CustomChildDtmInfo<ProtocolDeviceAddress> item in _deviceModel.ChildList.GetChildDtmInfos())
                {
                    getAvailableChildDtmResponse.ChildDtmInfos.Add(item);
                }

                return getAvailableChildDtmResponse;
            }
            else if (request is DtmSortOrderRequest)
            {
                DtmSortOrderRequest dtmSortOrderRequest = request as DtmSortOrderRequest;
                DtmSortOrderResponse dtmSortOrderResponse = new DtmSortOrderResponse();

                int i = 0;
                // The child list is rewritten slot by slot in the requested order; the request is
                // assumed to hold no more entries than the list already has.
                foreach (CustomChildDtmInfo<ProtocolDeviceAddress> childDtmInfo in dtmSortOrderRequest.SortedChildDtmInfos)
                {
                    // Removing before inserting at the same index keeps the list length constant.
                    _deviceModel.ChildList.RemoveAt(i);
                    _deviceModel.ChildList.Insert(i, childDtmInfo);

                    // The first child is placed with an empty GUID as its predecessor, meaning the
                    // start of the topology.
                    if (i == 0)
                    {
                        _deviceModel.DtmComponent.FrameApplication.Topology.EndRepositionChild(
                            _deviceModel.DtmComponent.FrameApplication.Topology.BeginRepositionChild(childDtmInfo.SystemTag, Guid.Empty, null, null));
                    }
                    else
                    {
                        // Each later child is placed after the one sorted just before it, so the
                        // frame topology matches the new order.
                        _deviceModel.DtmComponent.FrameApplication.Topology.EndRepositionChild(
                            _deviceModel.DtmComponent.FrameApplication.Topology.BeginRepositionChild(childDtmInfo.SystemTag, dtmSortOrderRequest.SortedChildDtmInfos[i - 1].SystemTag, null, null));
                    }

                    i++;
                }

                return dtmSortOrderResponse;
            }

            // Initialization requests go to this class's own handler so the extended response is
            // used.
            if (request is InitializeDtmUiRequest)
            {
                return HandleInitializeDtmUiRequest((InitializeDtmUiRequest)request);
            }

            return base.ProcessRequest(request, progressCallback);
        }
    }
}
