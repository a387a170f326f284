using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Cynorix.Dtm;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.ParameterExposure
{
    /// <summary>
    /// This class implements the base of a mechanism for synchronous ui message handling, since no standard connector for the C# programming language exists.
    /// It can be used as specialization for the other connectors e.g. as message handler for WPF connectors.
    /// This class contains the default message handling e.g. which must be implemented in a concrete specialization.
    /// Furthermore, the methods are already implemented which should remain identical.
    /// </summary>
    public abstract class UiMessageHandlerBase
    {
        #region Constructor

        /// <summary>
        /// Public constructor for UiMessageHandlerBase.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        /// <param name="operationExecutionType">Type of the operation execution.</param>
        protected UiMessageHandlerBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            // The device model must be non-null, because its culture is read right away.
            _deviceModel = deviceModel;
            // The connector passes this execution type to the operation starter for every batch
            // this handler processes.
            _operationExecutionType = operationExecutionType;

            // Initialize the active ui cultures
            CurrentUiCulture = _deviceModel.CurrentCulture;
        }

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Triggers the DTM communication to process the incomming messages synchronously.
        /// </summary>
        /// <param name="dtmOperationContext">The DTM communication asynchronous context.</param>
        /// <param name="cancellationToken">The cancellation token to be signaled if DTM operation has been cancelled.</param>
        /// <param name="requestMessages">A enumerable collection of DTM response messages.</param>
        /// <param name="progressCallback">The progress callback delegate which is used to inform caller about DTM operation progress.</param>
        public abstract void DoProcessMessages(
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext,
            DtmOperationCancellationToken cancellationToken,
            IEnumerable<DtmRequestMessage> requestMessages,
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback);

        /// <summary>
        /// Unregisters the message handler.
        /// </summary>
        public abstract void Unregister();

        /// <summary>
        /// Gets the type of the operation execution.
        /// </summary>
        /// <value>The type of the operation execution.</value>
        public DtmOperationExecutionType DtmOperationExecutionType
        {
            get
            {
                // Read-only and fixed at construction.
                return _operationExecutionType;
            }
        }

        #endregion

        #region Protected Methods and Properties

        /// <summary>
        /// Gets or sets the active UI culture to be used by this UserInterfaceElement connector.
        /// </summary>
        /// <value>The active UI culture.</value>
        protected CultureInfo CurrentUiCulture { get; set; }

        /// <summary>
        /// Gets the device model instance which is used by this message handler.
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// Creates a new instance of an ErrorResponse which represents the given unknown Request.
        /// </summary>
        /// <param name="request">The unknown request.</param>
        /// <returns>
        /// Returns a new instance of an <see cref="ErrorResponse"/> which represents the given <see cref="DtmRequestMessage"/>.
        /// </returns>
        protected DtmResponseMessage HandleUnknownRequest(DtmRequestMessage request)
        {
            // A null request still yields a response, so the response list can stay the same
            // length as the request list.
            string reqTypeGiven = (request != null ? request.GetType().FullName : "(null)");

            ErrorResponse errorResp = new ErrorResponse();
            // The invariant culture keeps this diagnostic text independent of the active UI
            // culture.
            errorResp.ErrorDescription = string.Format(CultureInfo.InvariantCulture, "The request of type {0} is not implemented in the DTM business logic.", reqTypeGiven);
            return errorResp;
        }

        /// <summary>
        /// Creates a new instance of the Change Culture response.
        /// </summary>
        /// <param name="changeCultureRequest">The change culture request instance.</param>
        /// <returns>
        /// The change culture response instance.
        /// </returns>
        protected DtmResponseMessage HandleChangeCultureRequest(ChangeCultureRequest changeCultureRequest)
        {
            // An unknown or malformed culture name throws here, before CurrentUiCulture is
            // changed, so the previous culture stays in effect.
            var newCulture = new CultureInfo(changeCultureRequest.CultureName);
            CurrentUiCulture = newCulture;
            // The response reports the normalized name of the culture that was created, which may
            // differ from the requested string.
            return new ChangeCultureResponse(newCulture.Name);
        }

        /// <summary>
        /// Gets the device label of the communication device associated with the DTM.
        /// </summary>
        /// <returns>A string representing the device label.</returns>
        protected virtual string GetDeviceLabel()
        {
            // Any failure while reading network data yields an empty label instead of an
            // exception.
            string deviceLabel = string.Empty;
            try
            {
                // Only the first active protocol is used to look up the label.
                if (DeviceModel.NetworkData != null && DeviceModel.NetworkData.ActiveProtocols != null && DeviceModel.NetworkData.ActiveProtocols.Any())
                {
                    // get the protocol id of the first active protocol
                    Guid deviceId = DeviceModel.NetworkData.ActiveProtocols[0].ProtocolId;
                    // get the device
                    deviceLabel = DeviceModel.NetworkData.GetNetworkDataInfo(deviceId).Label;
                }
            }
            catch
            {
            }

            return deviceLabel;
        }

        /// <summary>
        /// Helper method to create a constant ResourceToken.
        /// </summary>
        /// <param name="constant">The constant name of the token in the local Constants.resx file.</param>
        /// <returns>A ResourceToken instance for the constant.</returns>
        protected ResourceToken C(string constant)
        {
            // The one-argument ResourceToken form is used for constants; the T overloads build
            // module-qualified tokens.
            return new ResourceToken(constant);
        }

        /// <summary>
        /// Helper method to create a ResourceToken with an empty module.
        /// </summary>
        /// <param name="token">The name of the token in the local token.resx file.</param>
        /// <returns>A ResourceToken instance for the given data.</returns>
        protected ResourceToken T(string token)
        {
            // An empty module name is passed explicitly, which differs from the constant form C
            // uses.
            return new ResourceToken(string.Empty, token);
        }

        /// <summary>
        /// Helper method to create a ResourceToken with a given module.
        /// </summary>
        /// <param name="module">The module name (assembly name) in which the token should be looked up.</param>
        /// <param name="token">The name of the token in the module's token.resx file.</param>
        /// <returns>A ResourceToken instance for the given data.</returns>
        protected ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }

        #endregion

        #region Members

        private readonly DeviceModelBase           _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;

        #endregion
    }
}
