namespace SydaRio.DtmManager.ParameterExposure
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Contract.Topology;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.DtmUiMessages;

    /// <summary>
    /// Defines an abstract base class for implementations of the IDtmMessageConnector interface.
    /// </summary>
    public abstract class DtmMessageConnectorBase : IDtmMessageConnector
    {
        #region private fields

        /// <summary>
        /// The name of the operations group is used to cancel all outstanding operations of communication, when the device is released.
        /// </summary>
        private const string DtmMessagingGroup = "DtmMessaging";

        private readonly DeviceModelBase _deviceModel;

        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Filled lazily by KnownMessageTypes on first access; stays null until then.
        /// </summary>
        private IEnumerable<Type> _knownMessageTypes;
        #endregion

        /// <summary>
        /// Creates a new instance of TheDeviceSpecificMessageConnector, taking the reference to an object offering easy
        /// access to device information.
        /// </summary>
        /// <param name="deviceModel">Access to device specific resources and the device specific instance of the DTM.</param>
        protected DtmMessageConnectorBase(DeviceModelBase deviceModel, DtmOperationExecutionType dtmOperationExecutionType)
        {
            // The device model is mandatory because every operation is started through its DTM
            // component.
            if (deviceModel == null)
                throw new ArgumentNullException("deviceModel");

            _deviceModel = deviceModel;
            _operationExecutionType = dtmOperationExecutionType;
        }

        /// <summary>
        /// Provides access to the mandatory device model.
        /// </summary>
        protected DeviceModelBase DeviceModel { get { return _deviceModel; } }

        #region IDtmMessageConnector members

        /// <summary>
        /// Starts an asynchronous process of communications.
        /// </summary>
        /// <param name="requestMessages">The sequence of request messages to process.</param>
        /// <param name="progressCallback">A callback method that provides the progress.</param>
        /// <param name="callback">A callback that is called when the asynchronous operation completes.</param>
        /// <param name="asyncState">An object that holds the context of the operation</param>
        /// <returns>A wait handle.</returns>
        public IAsyncResult BeginProcessMessages (IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            // Create and start a DTM operation, which is tracked in the cancellable operations of the CommonComponent.          
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext = new ManualDtmOperation<IEnumerable<DtmResponseMessage>>(
                "ProcessDtmMessages",
                (ManualDtmOperation<IEnumerable<DtmResponseMessage>> context, DtmOperationCancellationToken cancelToken) =>
                {
                    // The derived class receives the operation context and token; it is
                    // responsible for setting the result and for checking the token to stop early.
                    DoProcessMessages(context, cancelToken, requestMessages, progressCallback);
                },
                callback,
                asyncState);

            // The operation is registered under the shared messaging group so that releasing the
            // device can cancel it together with all other outstanding communication; the
            // execution type chosen at construction decides how it is run.
            _deviceModel.DtmComponent.DtmOperation.Start(DtmMessagingGroup, dtmOperationContext, _operationExecutionType);

            // The operation object itself is the IAsyncResult; Cancel and End cast it back, so any
            // other IAsyncResult passed to them is rejected.
            return dtmOperationContext;
        }

        /// <summary>
        /// Initiates cancellation of already started asynchronous operation to process DTM messages.
        /// </summary>
        /// <param name="asyncResult">Waiting handle of the message processing operation.</param>
        public void CancelProcessMessages (IAsyncResult asyncResult)
        {
            // Any IAsyncResult not created by BeginProcessMessages fails this cast and is rejected
            // below.
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext = asyncResult as ManualDtmOperation<IEnumerable<DtmResponseMessage>>;
            if (dtmOperationContext == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            // An operation that has already completed is left alone, so cancelling after
            // completion is a no-op rather than an error.
            if (!dtmOperationContext.IsCompleted)
                dtmOperationContext.Cancel();
        }

        /// <summary>
        /// Waits for the process for completion and then returns the response messages.
        /// This method will block until the operation has completed. It will throw an exception to inform about a cancelled
        /// opertion.
        /// </summary>
        /// <param name="asyncResult">The Objects that represents the currently running operation.</param>
        /// <returns>The sequence of response messages, related to the sequence of request messages.</returns>
        public IEnumerable<DtmResponseMessage> EndProcessMessages (IAsyncResult asyncResult)
        {
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext = asyncResult as ManualDtmOperation<IEnumerable<DtmResponseMessage>>;
            // Only an instance of this exact operation type is accepted; a null asyncResult also
            // fails this test and throws ArgumentException instead of NullReferenceException.
            if (!(asyncResult is ManualDtmOperation<IEnumerable<DtmResponseMessage>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // Blocks until DoProcessMessages has finished; a cancelled operation surfaces here as
            // an exception instead of a result.
            return dtmOperationContext.GetResult();
        }

        #region processing methods

        /// <summary>
        /// Must be implemented by the derived class to process all specific DTM messages.
        /// </summary>
        /// <param name="dtmOperationContext">The operation context.</param>
        /// <param name="cancellationToken">Allows to check for requests to stop the actual operation.</param>
        /// <param name="requestMessages">The sequence of device specific messages to process.</param>
        /// <param name="progressCallback">A callback method to report progress.</param>
        public abstract void DoProcessMessages (ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperationContext,
                                                DtmOperationCancellationToken cancellationToken,
                                                IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback);

        /// <summary>
        /// Returns a list with the known message types. Will only be called once. The first call to KnownMessageTypes
        /// will call GetKnowMessageTypes and store the result.
        /// </summary>
        /// <returns>The list of know message types.</returns>
        protected abstract IEnumerable<Type> GetKnownMessageTypes();
        #endregion

        /// <summary>
        /// Returns an error response message in case the message processor is unable to process a request.
        /// </summary>
        /// <param name="request">The request which can not be processed.</param>
        /// <returns>Usually an ErrorResponse message.</returns>
        protected DtmResponseMessage HandleUnknownRequest(DtmRequestMessage request)
        {
            // A null request still produces an error response, naming the type as "(null)" rather
            // than throwing.
            string requestType = request != null ? request.GetType().FullName : "(null)";
            // The description uses the invariant culture so the text does not vary with the user's
            // locale settings.
            return new ErrorResponse
            {
                ErrorDescription = string.Format(CultureInfo.InvariantCulture, "The request of type {0} is not implemented in the DTM business logic.", requestType)
            };
        }
        #endregion IDtmMessageConnector members

        /// <summary>
        /// Returns the list of message parts, supported by this message connector.
        /// </summary>
        public IEnumerable<Type> KnownMessageTypes { get { return _knownMessageTypes ?? (_knownMessageTypes = GetKnownMessageTypes()); } }
    }
}
