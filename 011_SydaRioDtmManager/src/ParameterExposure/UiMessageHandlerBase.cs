using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Messages = SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.ParameterExposure
{
    /// <summary>
    /// Base for per-screen message handlers; one instance is created for each registered user
    /// interface invoke ID and is unregistered when that screen closes.
    /// </summary>
    public abstract class UiMessageHandlerBase
    {
        public abstract void DoProcessMessages(ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext,
                                                DtmOperationCancellationToken cancellationToken,
                                                IEnumerable<DtmRequestMessage> requestMessages,
                                                ProgressCallback<FdtList<DtmResponseMessage>> progressCallback);

        public abstract void Unregister();

        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;

        protected UiMessageHandlerBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;
            // The culture starts from the device model and changes only on a ChangeCultureRequest,
            // so each screen can keep its own language.
            CurrentUiCulture = _deviceModel.CurrentCulture;
        }

        public DtmOperationExecutionType DtmOperationExecutionType
        {
            get { return _operationExecutionType; }
        }

        /// <summary>
        /// Gets the culture to be used for the messages.
        /// </summary>
        protected CultureInfo CurrentUiCulture { get; set; }

        /// <summary>
        /// The device model to which this UI handler belongs.
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// Creates a default error response as reaction to unknown request.
        /// </summary>
        /// <param name="request">The received request message which is unknown to the DTM.</param>
        /// <returns>A valid DtmResponseMessage.</returns>
        protected DtmResponseMessage HandleUnknownRequest(DtmRequestMessage request)
        {
            // Default implementation.
            // Sends an ErrorResponse.

            // Include most common exception information to allow the
            // tool to reproduce the problem.
            string exceptionDetails = request != null ? request.GetType().FullName : "(null)";

            // The request type name goes into the description so the tool can see which message
            // had no handler; a null request is reported as "(null)".
            Messages.ErrorResponse errorResponse = new Messages.ErrorResponse();
            errorResponse.ErrorDescription = string.Format(
                CultureInfo.InvariantCulture,
                "The request of type {0} is not implemented in the DTM business logic.",
                exceptionDetails);

            return errorResponse;
        }

        protected DtmResponseMessage HandleChangeCultureRequest(Messages.ChangeCultureRequest changeCultureRequest)
        {
            // Throws CultureNotFoundException for a name the platform does not know; the current
            // culture is then left unchanged.
            CultureInfo newUiCulture = new CultureInfo(changeCultureRequest.CultureName);
            CurrentUiCulture = newUiCulture;
            return new Messages.ChangeCultureResponse(newUiCulture.Name);
        }

        /// <summary>
        /// Gets the device label which is used in the error requests.
        /// </summary>
        protected virtual string GetDeviceLabel()
        {
            // Stays empty when there is no network data, no active protocol, or any lookup throws,
            // so callers never have to handle an exception here.
            string deviceLabel = string.Empty;

            try
            {
                if (DeviceModel.NetworkData != null && DeviceModel.NetworkData.ActiveProtocols != null
                    && DeviceModel.NetworkData.ActiveProtocols.Any())
                {
                    // Only the first active protocol supplies the label, even when several are
                    // active.
                    Guid protocolId = DeviceModel.NetworkData.ActiveProtocols[0].ProtocolId;
                    deviceLabel = DeviceModel.NetworkData.GetNetworkDataInfo(protocolId).Label;
                }
            }
            catch { /* ignore exceptions*/ }

            return deviceLabel;
        }
    }
}
