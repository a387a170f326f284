namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.ParameterExposure;

    /// <summary>
    /// Provides handling of offline ui messages coming from user guides.
    /// </summary>
    public class OfflineUiMessageHandler : OfflineUiMessageHandlerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OfflineUiMessageHandler"/> class.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        public OfflineUiMessageHandler(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }

        /// <summary>
        /// Processes requests from offline user guides.
        /// </summary>
        /// <param name="request">Offline ui request.</param>
        /// <param name="progressCallback">Callback for progress notification.</param>
        /// <returns>Request response.</returns>
        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, Fdt.ProgressCallback<Fdt.FdtList<DtmResponseMessage>> progressCallback)
        {
            // Adds no handling of its own; every request goes to the base class.
            return base.ProcessRequest(request, progressCallback);
        }
    }
}
