using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.ParameterExposure.AuditTrail;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Fdt;

namespace SydaRio.DtmManager.ParameterExposure
{
    /// <summary>
    /// This class provides a generic Ui-Messaging mechanism, based on the sending and receiving of predefined DtmUiMessages.
    /// This class provides a mechanism for synchronous ui message handling, since no standard connector for C# programming language exists.
    /// It is intended as callback for the BeginProcessMessages method of the UI connector object.
    /// </summary>
    /// <remarks>
    /// The actual ui message handling will be executed as separate thread task of the class ManualDtmOperation by the respective UiMessageHandlerBase class objects.
    /// <para>
    /// To separate the specialized OperationStarter used for different general operations from the synchronous ui message operations invoked by external software components, a special synchronization group is used for the ui messaging.
    /// The name of this ui messaging synchronization group follow this convention: "UiMessaging" + the message handlers ui invoke id in canonical notation.
    /// An example: "UiMessaging0d444831-0fcf-4378-87b0-0497f7eec67c".
    /// </para>
    /// </remarks>
    public abstract class UserInterfaceConnectorBase : IUserInterfaceConnector
    {
        #region ctor

        /// <summary>
        /// Constructor called by concrete DTM connector classes
        /// </summary>
        protected UserInterfaceConnectorBase(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
            // Handlers are keyed by UI invoke id, one per open UI session.
            _messageHandlers = new Dictionary<Guid, UiMessageHandlerBase>();
            // Maps a function id to the invoke ids of all its open UIs, so a function can have
            // several sessions open at once.
            _openUiInfo = new Dictionary<int, List<Guid>>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Needed to release references to this userInterface object and clean up some resources when no longer needed.
        /// </summary>
        public virtual void Release()
        {
            // After Release, members that dereference the device model throw
            // NullReferenceException, including registering and unregistering UIs and processing
            // messages.
            _deviceModel = null;
        }

        #endregion

        /// <summary>
        /// Gets the device model.
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        #region IUserInterfaceConnector Members
        /// <summary>
        /// Begin asynchronous processing of request messages previously sent by a caller using the BeginSendMessages() method.
        /// </summary>
        /// <param name="requestMessages">
        /// A collection of request messages.
        /// </param>
        /// <param name="progressCallback">
        /// Callback method for progress indication.
        /// </param>
        /// <param name="callback">
        /// The DTM asynchronously invokes this method, when request messages processing is completed.
        /// </param>
        /// <param name="asyncState">
        /// Any object to be associated with the asynchronous request message processing.
        /// </param>
        /// <returns>
        /// The IAsyncResult gets returned. It should be passed to the DTM when calling the EndProcessMessages() method.
        /// </returns>
        IAsyncResult IUserInterfaceConnector.BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            // get the invoke id from the requests
            Guid ctInvokeId = GetUniqueInvokId(requestMessages);

            // Empty means there were no RequestBase messages or the messages carried differing
            // ids; in either case the batch cannot be routed to one session.
            if (ctInvokeId == Guid.Empty)
            {
                throw new FdtOperationFailedException("Could not get a unique and valid user interface invoke ID from the request messages.");
            }

            // get the responsible message handler
            UiMessageHandlerBase messageHandler = GetMessageHanlder(ctInvokeId);

            // A message batch arriving for an invoke id that was never registered, or was already
            // unregistered, is rejected here.
            if (messageHandler == null)
            {
                throw new FdtOperationFailedException("The user interface connector did not register a message handler for this user interface.");
            }

            // create the ui messaging synchronization group name by concatenating the prefix with the id
            string syncGroupName = UiMessagingGroupNamePrefix + ctInvokeId.ToString();

            // find the operation starter for the given synchronization group and method name
            // Note: no matter what the name for the asynchronous method is, resolving the synchronous method name and the synchronization group name should be sufficient for a unique context.
            // create a new operation context, since we need to pass the given async result instead of the null which the standard DtmOperation passes.
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperation = new ManualDtmOperation<IEnumerable<DtmResponseMessage>>("ProcessUiMessages", (context, cancelToken) =>
                {
                    // The handler runs inside the operation and fills its result through the
                    // context; the request list is enumerated again there.
                    messageHandler.DoProcessMessages(context, cancelToken, requestMessages, progressCallback);
                },
                callback,
                asyncState);

            // The operation object itself serves as the IAsyncResult given to the caller, so
            // Cancel and End can cast it back.
            _deviceModel.DtmComponent.DtmOperation.Start(syncGroupName, dtmOperation, messageHandler.DtmOperationExecutionType);

            return dtmOperation;
        }

        /// <summary>
        /// This method is called by the DTM when it wants to cancel request messages processing.
        /// </summary>
        /// <param name="asyncResult">
        /// The async result.
        /// </param>
        void IUserInterfaceConnector.CancelProcessMessages(IAsyncResult asyncResult)
        {
            // Only results returned by BeginProcessMessages are accepted.
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperation = asyncResult as ManualDtmOperation<IEnumerable<DtmResponseMessage>>;
            if (dtmOperation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            //Find the complete canceled message and return the callback message.We put "FdtOperationCancelledException" exception in asyncResult
            //because once we handle cancel message in this method, we can avoid reject "FdtOperationCancelledException" when these messages are waiting
            //in OperationStarter's runningTasks, this will reduce the possibility of crash;
            lock (DeviceModel.UiMessageCancelSyncObj)
            {
                // Checking IsCompleted under the shared lock keeps a cancellation from overriding
                // a result that has already finished.
                if (!dtmOperation.IsCompleted)
                {
                    //Once we have cancelled the operation, we need to put exceptions in asyncResult.So that we can break the
                    //"ProcessUiMessages" thread, and order the next thread immediately after the operation is cancelled.
                    dtmOperation.Cancel();
                    // Setting the exception completes the operation, so EndProcessMessages then
                    // throws FdtOperationCancelledException instead of waiting.
                    dtmOperation.SetException(new FdtOperationCancelledException());
                }
            }

        }
        /// <summary>
        /// Synchronizes the end of previously started asynchronous request message processing.
        /// </summary>
        /// <param name="asyncResult">
        /// The instance of an IAsyncResult interface, returned earlier from the BeginProcessMessages() method.
        /// </param>
        /// <returns>
        /// Returns a collection of response messages. The collection must contain an equal amount of items like the incoming request list.
        /// </returns>
        IEnumerable<DtmResponseMessage> IUserInterfaceConnector.EndProcessMessages(IAsyncResult asyncResult)
        {
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> dtmOperation = asyncResult as ManualDtmOperation<IEnumerable<DtmResponseMessage>>;
            // The type check comes after the cast but guards the same condition, so dtmOperation
            // is non-null below.
            if (!(asyncResult is ManualDtmOperation<IEnumerable<DtmResponseMessage>>))
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // wait for the operation to finish and return the result
            return dtmOperation.GetResult();
        }

        /// <summary>
        /// Called by the DTM after a user interface is initialized with the function state information defined by
        /// function function id, static and enabled (for the data type get_ui(function_id, static, enabled)) to inform the user interface connector about the start of the function.
        /// </summary>
        /// <remarks>
        /// Each identified user interface gets registered by an unique ui invoke ID within the user interface connection.
        /// This invoke id is present in all subsequently exchanged messages of a given user interface in order to associate a specific message flow to one of the currently running parallel ui sessions.
        /// </remarks>
        void IUserInterfaceConnector.RegisterUserInterface(int functionId, Guid invokeId)
        {
            // Dictionary.Add throws if the invoke id is already registered; in that case the
            // open-UI info, the refresh and the start notification are all skipped.
            AddMessageHanlder(invokeId, CreateMessageHandler(functionId));
            AddOpenUiInfo(functionId, invokeId);
            // Functions are refreshed after the session is recorded, so HasUiFunctionExecuted
            // already reports it as open.
            _deviceModel.RefreshFunctions();

            // send start function notification
            SendStartFunctionNotification(functionId);
        }

        /// <summary>
        /// Called by the DTM when a user interface element is being canceled via the defined cancel method.
        /// </summary>
        /// <remarks>
        /// If the given <see cref="Guid"/> is no longer available, the call is silently accepted and no ArgumentException is thrown.
        /// </remarks>
        void IUserInterfaceConnector.UnregisterUserInterface(Guid invokeId)
        {
            // The function id has to be looked up before RemoveOpenUiInfo deletes the mapping;
            // otherwise no end notification could be sent.
            int functionId = GetOpenedUiFunctionId(invokeId);
            // An unknown invoke id sends no notification, and the removals below do nothing.
            if (functionId != NonUiFunctionId)
            {
                // send end function notification
                SendEndFunctionNotification(functionId);
            }

            // The handler's Unregister runs while the handler lock is held.
            RemoveMessageHandler(invokeId);
            RemoveOpenUiInfo(invokeId);
            _deviceModel.RefreshFunctions();
        }

        /// <summary>
        /// Collection of known message type.
        /// </summary>
        IEnumerable<Type> IUserInterfaceConnector.KnownMessageTypes
        {
            get
            {
                // Built once on first access and cached; later overrides of GetKnownMessageTypes
                // are not consulted again.
                return (_knownMessageTypes ?? (_knownMessageTypes = GetKnownMessageTypes()));
            }
        }
        #endregion

        #region Protected members
        /// <summary>
        /// Factory method used to create an instance of a concrete MessageHandler.
        /// </summary>
        /// <param name="functionId">
        /// The function identifier.
        /// </param>
        /// <returns>
        /// The UiMessageHandler.
        /// </returns>
        protected abstract UiMessageHandlerBase CreateMessageHandler(int functionId);
        #endregion
        /// <summary>
        /// Checks if a user interface of the given function is currently registered.
        /// </summary>
        /// <param name="functionId">the functionId to be checked.</param>
        /// <returns>True if a user interface of the function is currently open otherwise false.</returns>
        public bool HasUiFunctionExecuted(int functionId)
        {
            // True while at least one session of the function is open, because entries are removed
            // once their list empties.
            lock (_openUiInfoLock)
            {
                return _openUiInfo.Any(keyValuePair => keyValuePair.Key == functionId);
            }
        }

        #region Protected Methods and Properties

        /// <summary>
        /// Gets the list of known message types for the DtmUiMessages.
        /// </summary>
        /// <remarks>
        /// By overriding this method, concrete implementors might even extend or shrink the known message types.
        /// </remarks>
        /// <returns>Returns a list of known messages types.</returns>
        protected virtual List<Type> GetKnownMessageTypes()
        {
            // Create a new type array with the known baseline messages to be deserialized on the server side
            var knownMessageTypes = new List<Type>
                                        {
                                            typeof (GetControlDataRequest),
                                            typeof (GetControlDataResponse),
                                            typeof (SetControlDataRequest),
                                            typeof (SetControlDataResponse),
                                            typeof (GetSummaryStateRequest),
                                            typeof (GetSummaryStateResponse),
                                            typeof (ApplyChangesRequest),
                                            typeof (ApplyChangesResponse),
                                            typeof (CyclicUpdateRequest),
                                            typeof (CyclicUpdateResponse),
                                            typeof (OnlineParametersChangedEventData),
                                            typeof (InitializeDtmUiRequest),
                                            typeof (InitializeDtmUiResponse),
                                            typeof (RegisterPageRequest),
                                            typeof (RegisterPageResponse),
                                            typeof (UnregisterPageRequest),
                                            typeof (UnregisterPageResponse),
                                            typeof (ChangeCultureRequest),
                                            typeof (ChangeCultureResponse),
                                            typeof (InitializeUploadRequest),
                                            typeof (InitializeUploadResponse),
                                            typeof (OfflineDataUpdateMessage),
                                            typeof (DtmGoOfflineEventData),
                                            typeof (DtmGoOnlineEventData)
                                         };              

            // A new list is returned on each call, and subclasses may add or remove message types.
            return knownMessageTypes;
        }
        #endregion Protected Methods
        #region Members

        private void AddOpenUiInfo(int functionId, Guid invokeId)
        {
            lock (_openUiInfoLock)
            {
                if (_openUiInfo.ContainsKey(functionId))
                {
                    // A repeated invoke id under the same function is appended again, so the list
                    // can hold duplicates.
                    _openUiInfo[functionId].Add(invokeId);
                }
                else
                {
                    var invokeIdList = new List<Guid> { invokeId };
                    _openUiInfo.Add(functionId, invokeIdList);
                }
            }
        }

        private void RemoveOpenUiInfo(Guid invokeId)
        {
            lock (_openUiInfoLock)
            {
                foreach (var keyValuePair in _openUiInfo)
                {
                    // Removes a single occurrence of the invoke id.
                    if (keyValuePair.Value.Contains(invokeId))
                    {
                        keyValuePair.Value.Remove(invokeId);
                        if (keyValuePair.Value.Count == 0)
                        {
                            // Modifying the dictionary during foreach would invalidate the
                            // enumerator, so the loop must break right after Remove. When the list
                            // is not yet empty, the loop keeps scanning the other functions.
                            _openUiInfo.Remove(keyValuePair.Key);
                            break;
                        }
                    }
                }
            }
        }

        private int GetOpenedUiFunctionId(Guid invokeId)
        {
            lock (_openUiInfoLock)
            {
                foreach (var keyValuePair in _openUiInfo)
                {
                    if (keyValuePair.Value.Contains(invokeId))
                    {
                        // Returns the first function found that contains the id; an invoke id is
                        // expected to belong to only one function.
                        return keyValuePair.Key;
                    }
                }
            }

            return NonUiFunctionId;
        }

        /// <summary>
        /// Gets the unique invoke identifier from the request messages.
        /// <para>
        /// Checks if all request messages contain the same ui invoke id.
        /// </para>
        /// </summary>
        /// <param name="requestMessages">The request messages.</param>
        /// <returns>The invoke id of all of the contained request messages.</returns>
        private Guid GetUniqueInvokId(IEnumerable<DtmRequestMessage> requestMessages)
        {
            Guid invokeId = Guid.Empty;

            foreach (var requestMessage in requestMessages)
            {
                // Messages that are not RequestBase do not affect the id. A RequestBase carrying
                // an empty id is treated as "not yet set", so the next message's id is taken
                // instead.
                RequestBase uiMessage = requestMessage as RequestBase;
                if (uiMessage != null)
                {
                    if (invokeId == Guid.Empty)
                    {
                        invokeId = uiMessage.InvokeId;
                    }
                    else if (invokeId != uiMessage.InvokeId)
                    {
                        // Differing ids make the whole batch ambiguous, and empty is returned to
                        // signal that.
                        invokeId = Guid.Empty;
                        break;
                    }
                }
            }

            return invokeId;
        }

        /// <summary>
        /// Creates the error responses with the specified error message.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="requestMessageCount">The request message count.</param>
        /// <returns>The created list of error responses.</returns>
        private IEnumerable<DtmResponseMessage> CreateErrorResponses(string errorMessage, int requestMessageCount)
        {
            List<DtmResponseMessage> responseMessages = new List<DtmResponseMessage>();
            for (int i = 0; i < requestMessageCount; i++)
            {
                // Produces one error per request, matching the rule that the response count equals
                // the request count.
                ErrorResponse errResp = new ErrorResponse(errorMessage);
                responseMessages.Add(errResp);
            }

            return responseMessages;
        }

        private UiMessageHandlerBase GetMessageHanlder(Guid invokeId)
        {
            lock (_messageHandlerLock)
            {
                UiMessageHandlerBase ctMessageHandler;
                if (!_messageHandlers.TryGetValue(invokeId, out ctMessageHandler))
                {
                    // Null is returned for unknown ids; the caller turns that into an
                    // FdtOperationFailedException.
                    return null;
                }

                return ctMessageHandler;
            }
        }

        private void AddMessageHanlder(Guid invokeId, UiMessageHandlerBase uiMessageHandler)
        {
            lock (_messageHandlerLock)
            {
                _messageHandlers.Add(invokeId, uiMessageHandler);
            }
        }

        private void RemoveMessageHandler(Guid invokeId)
        {
            lock (_messageHandlerLock)
            {
                if (_messageHandlers.ContainsKey(invokeId))
                {
                    _messageHandlers[invokeId].Unregister();
                    _messageHandlers.Remove(invokeId);
                }
            }
        }

        /// <summary>
        /// Sends end function notification for the specified function id.
        /// </summary>
        /// <param name="functionId">The function id.</param>
        private void SendEndFunctionNotification(int functionId)
        {
            if (_deviceModel.IsSupportedAuditTrail())
            {
                // Audit notifications are sent only when both the audit-trail function and the
                // executable function exist for the id.
                AuditTrailFunction auditTrailFunction = _deviceModel.GetAuditTrailFunction(functionId);
                ExecutableFunction executableFunction = _deviceModel.GetExecutableFunction(functionId);

                if (auditTrailFunction != null && executableFunction != null)
                {
                    // The end notification always reports Success, including for sessions ended by
                    // cancellation.
                    FunctionEndAuditTrailSender funcEndAuditTrailSender = new FunctionEndAuditTrailSender(executableFunction.Label, Fdt.Frame.AuditTrail.FunctionExecutionResultState.Success, _deviceModel.DtmComponent, _deviceModel.ResourceProvider,
                                                                          C(executableFunction.Descriptor), auditTrailFunction.IsOnlineNotification);
                    funcEndAuditTrailSender.SendAuditTrailNotification();
                }
            }
        }

        /// <summary>
        /// Sends the start function notification for the specified function id.
        /// </summary>
        /// <param name="functionId">The function id.</param>
        private void SendStartFunctionNotification(int functionId)
        {
            if (_deviceModel.IsSupportedAuditTrail())
            {
                AuditTrailFunction auditTrailFunction = _deviceModel.GetAuditTrailFunction(functionId);
                ExecutableFunction executableFunction = _deviceModel.GetExecutableFunction(functionId);

                if (auditTrailFunction != null && executableFunction != null)
                {
                    FunctionStartAuditTrailSender funcStartAuditTrailSender =
                        new FunctionStartAuditTrailSender(executableFunction.Label,
                            _deviceModel.DtmComponent, _deviceModel.ResourceProvider,
                            C(executableFunction.Descriptor), auditTrailFunction.IsOnlineNotification);

                    funcStartAuditTrailSender.SendAuditTrailNotification();
                }
            }
        }

        /// <summary>
        /// Helper method to create a constant ResourceToken.
        /// </summary>
        /// <param name="constant">The constant name of the token in the local Constants.resx file.</param>
        /// <returns>A ResourceToken instance for the constant.</returns>
        private ResourceToken C(string constant)
        {
            // These duplicate the handler base helpers because those are declared on a different
            // class hierarchy.
            return new ResourceToken(constant);
        }

        /// <summary>
        /// Helper method to create a ResourceToken with an empty module.
        /// </summary>
        /// <param name="token">The name of the token in the local token.resx file.</param>
        /// <returns>A ResourceToken instance for the given data.</returns>
        private ResourceToken T(string token)
        {
            return new ResourceToken(string.Empty, token);
        }

        /// <summary>
        /// Helper method to create a ResourceToken with a given module.
        /// </summary>
        /// <param name="module">The module name (assembly name) in which the token should be looked up.</param>
        /// <param name="token">The name of the token in the module's token.resx file.</param>
        /// <returns>A ResourceToken instance for the given data.</returns>
        private ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }

        // The ui messaging synchronization group name prefix.
        private const string UiMessagingGroupNamePrefix = "UiMessaging";
        
        // Is used to indicate is non ui function.
        private const int NonUiFunctionId = -1;

        // A collection of open ui information of this user interface connector.
        private readonly Dictionary<Int32, List<Guid>> _openUiInfo;
        
        /// <summary>
        /// A separate lock from the handler lock; registration takes the two locks one after the
        /// other, never nested.
        /// </summary>
        private readonly object _openUiInfoLock = new object();
        
        private readonly object _messageHandlerLock = new object();

        // A collection of message handlers associated with its invoke id.
        private readonly Dictionary<Guid, UiMessageHandlerBase> _messageHandlers;

        // The device model used by this user interface connector.
        private DeviceModelBase _deviceModel;

        //Container for all known message types
        private List<Type> _knownMessageTypes;

        #endregion
    }
}
