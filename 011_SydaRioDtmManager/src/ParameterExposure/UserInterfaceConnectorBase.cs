/*
 * Connects user interfaces to the DTM. Each registered UI, identified by its invoke ID, gets its
 * own message handler created for its function. Batches of request messages are routed to the
 * handler whose invoke ID they all carry. Registration must come before processing, since
 * BeginProcessMessages throws when no handler exists for the batch's invoke ID. Two dictionaries,
 * each behind its own lock, hold the state: handlers by invoke ID, and open invoke IDs by function
 * ID, which HasUiFunctionExecuted reads. Registering and unregistering both refresh the device
 * model's functions after updating that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Threading.Specialized;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Tokens;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.ParameterExposure
{
    public abstract class UserInterfaceConnectorBase : IUserInterfaceConnector
    {
        /// <summary>
        /// Prefixed to the invoke ID to give each user interface its own operation group name.
        /// </summary>
        private const string UiMessagingGroupNamePrefix = "UiMessaging";
        private readonly object _openUiInfoLock = new object();
        private readonly object _messageHandlerLock = new object();
        /// <summary>
        /// Guarded by _messageHandlerLock; holds one handler per registered invoke ID.
        /// </summary>
        private readonly Dictionary<Guid, UiMessageHandlerBase> _messageHandlers;
        /// <summary>
        /// Guarded by _openUiInfoLock. A function ID stays here only while its list of invoke IDs
        /// is non-empty.
        /// </summary>
        private readonly Dictionary<int, List<Guid>> _openUiInfo;
        private DeviceModelBase _deviceModel;
        /// <summary>
        /// Filled on the first read of KnownMessageTypes and reused after that.
        /// </summary>
        private List<Type> _knownMessageTypes;

        protected UserInterfaceConnectorBase(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
            _messageHandlers = new Dictionary<Guid, UiMessageHandlerBase>();
            _openUiInfo = new Dictionary<int, List<Guid>>();
        }

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        #region Request processing

        IAsyncResult IUserInterfaceConnector.BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            // An empty ID means the batch either had no request carrying an ID or mixed different
            // IDs.
            Guid uniqueInvokId = GetUniqueInvokId(requestMessages);
            if (uniqueInvokId == Guid.Empty)
            {
                throw new FdtOperationFailedException("Could not get a unique and valid user interface invoke ID from the request messages.");
            }

            // The handler is fetched now and captured by the lambda, so unregistering during the
            // operation does not change which handler runs it.
            UiMessageHandlerBase messageHandler = GetMessageHanlder(uniqueInvokId);
            if (messageHandler == null)
            {
                throw new FdtOperationFailedException("The user interface connector did not register a message handler for this user interface.");
            }

            string uiMessgingGroupName = UiMessagingGroupNamePrefix + uniqueInvokId.ToString();
            DtmOperation<IEnumerable<DtmResponseMessage>> operation = new ManualDtmOperation<IEnumerable<DtmResponseMessage>>(
                "ProcessUiMessages",
                (dtmOperationContext, cancellationToken) =>
                messageHandler.DoProcessMessages(dtmOperationContext,
                                                cancellationToken,
                                                requestMessages,
                                                progressCallback),
                callback,
                asyncState);
            // Operations for the same UI share one group name, while those of different UIs get
            // different names.
            _deviceModel.DtmComponent.DtmOperation.Start(uiMessgingGroupName, operation, messageHandler.DtmOperationExecutionType);

            return operation;
        }

        void IUserInterfaceConnector.CancelProcessMessages(IAsyncResult asyncResult)
        {
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> operation =
                asyncResult as ManualDtmOperation<IEnumerable<DtmResponseMessage>>;

            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // Done under the device model's shared sync object, so no other code locking that
            // object can run between the completion check and setting the cancel exception.
            lock (DeviceModel.UiMessageCancelSyncObj)
            {
                // An operation that has already finished is left as it is and keeps its result.
                if (!operation.IsCompleted)
                {
                    operation.Cancel();
                    operation.SetException(new FdtOperationCancelledException());
                }
            }
        }

        IEnumerable<DtmResponseMessage> IUserInterfaceConnector.EndProcessMessages(IAsyncResult asyncResult)
        {
            ManualDtmOperation<IEnumerable<DtmResponseMessage>> operation =
                asyncResult as ManualDtmOperation<IEnumerable<DtmResponseMessage>>;

            // A null or foreign IAsyncResult fails this test and raises ArgumentException.
            if (asyncResult as ManualDtmOperation<IEnumerable<DtmResponseMessage>> == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        #endregion

        #region Registration

        void IUserInterfaceConnector.RegisterUserInterface(int functionId, Guid invokeId)
        {
            // Dictionary.Add throws for an invoke ID that is already registered. That happens
            // before AddOpenUiInfo, so the function bookkeeping is left untouched.
            AddMessageHanlder(invokeId, CreateMessageHandler(functionId));
            AddOpenUiInfo(functionId, invokeId);

            _deviceModel.RefreshFunctions();
        }

        protected abstract UiMessageHandlerBase CreateMessageHandler(int functionId);

        void IUserInterfaceConnector.UnregisterUserInterface(Guid invokeId)
        {
            RemoveMessageHandler(invokeId);
            // The handler's Unregister runs inside RemoveMessageHandler. Both steps ignore an
            // unknown invoke ID.
            RemoveOpenUiInfo(invokeId);

            _deviceModel.RefreshFunctions();
        }

        #endregion

        #region IUserInterfaceConnector Members

        IEnumerable<Type> IUserInterfaceConnector.KnownMessageTypes
        {
            get 
            {
                // Once the list is cached, later changes to what GetKnownMessageTypes would return
                // are not seen.
                return _knownMessageTypes ?? (_knownMessageTypes = GetKnownMessageTypes());
            }
        }

        #endregion

        #region Release

        public virtual void Release()
        {
            // After this, any call that uses the device model, such as BeginProcessMessages or
            // registration, dereferences null.
            _deviceModel = null;
        }

        #endregion

        public bool HasUiFunctionExecuted(int functionId)
        {
            lock (_openUiInfoLock)
            {
                // True while at least one UI of this function is registered, because entries whose
                // lists become empty are removed on unregistration.
                return _openUiInfo.Any(keyValuePair => keyValuePair.Key == functionId);
            }
        }

        #region Helper functions

        /// <summary>
        /// Overrides return the full set of serializable message types. The base list pairs each
        /// request with its response and adds the event data and update messages.
        /// </summary>
        protected virtual List<Type> GetKnownMessageTypes()
        {
            return new List<Type>{
                typeof(GetControlDataRequest),
                typeof(GetControlDataResponse),
                typeof(SetControlDataRequest),
                typeof(SetControlDataResponse),
                typeof(GetSummaryStateRequest),
                typeof(GetSummaryStateResponse),
                typeof(ApplyChangesRequest),
                typeof(ApplyChangesResponse),
                typeof(CyclicUpdateRequest),
                typeof(CyclicUpdateResponse),
                typeof(OnlineParametersChangedEventData),
                typeof(InitializeDtmUiRequest),
                typeof(InitializeDtmUiResponse),
                typeof(RegisterPageRequest),
                typeof(RegisterPageResponse),
                typeof(UnregisterPageRequest),
                typeof(UnregisterPageResponse),
                typeof(ChangeCultureRequest),
                typeof(ChangeCultureResponse),
                typeof(InitializeUploadRequest),
                typeof(InitializeUploadResponse),
                typeof(OfflineDataUpdateMessage),
                typeof(DtmGoOfflineEventData),
                typeof(DtmGoOnlineEventData)
            };
        }

        private void AddOpenUiInfo(int functionId, Guid invokeId)
        {
            lock (_openUiInfoLock)
            {
                // A second UI for the same function adds its invoke ID to the existing list.
                if (_openUiInfo.ContainsKey(functionId))
                {
                    _openUiInfo[functionId].Add(invokeId);
                    return;
                }

                List<Guid> invokeIds = new List<Guid> { invokeId };
                _openUiInfo.Add(functionId, invokeIds);
            }
        }

        private void RemoveOpenUiInfo(Guid invokeId)
        {
            lock (_openUiInfoLock)
            {
                // Removes the ID from each list that holds it, until one list becomes empty. That
                // key is then removed and the method returns at once, since continuing to
                // enumerate the dictionary after changing it would throw
                // InvalidOperationException.
                foreach (KeyValuePair<int, List<Guid>> keyValuePair in _openUiInfo)
                {
                    if (!keyValuePair.Value.Contains(invokeId))
                    {
                        continue;
                    }

                    keyValuePair.Value.Remove(invokeId);
                    if (keyValuePair.Value.Count == 0)
                    {
                        _openUiInfo.Remove(keyValuePair.Key);
                        return;
                    }
                }
            }
        }

        private Guid GetUniqueInvokId(IEnumerable<DtmRequestMessage> requestMessages)
        {
            // Messages that are not RequestBase are skipped. Example: IDs X and X plus one
            // non-request message give X; IDs X then Y give Guid.Empty.
            Guid invokeId = Guid.Empty;
            foreach (DtmRequestMessage dtmRequestMessage in requestMessages)
            {
                RequestBase requestMessage = dtmRequestMessage as RequestBase;
                if (requestMessage == null)
                {
                    continue;
                }

                if (invokeId == Guid.Empty)
                {
                    invokeId = requestMessage.InvokeId;
                }
                else if (invokeId != requestMessage.InvokeId)
                {
                    // Mixed IDs end the scan, since the batch cannot belong to a single UI.
                    invokeId = Guid.Empty;
                    break;
                }
            }

            return invokeId;
        }

        /// <summary>
        /// Builds one ErrorResponse with the same text per request; a count of zero or less yields
        /// an empty list.
        /// </summary>
        private IEnumerable<DtmResponseMessage> CreateErrorResponses(string errorMessage, int requestMessageCount)
        {
            List<DtmResponseMessage> responseMessages = new List<DtmResponseMessage>();
            for (int i = 0; i < requestMessageCount; i++)
            {
                ErrorResponse errorResponse = new ErrorResponse(errorMessage);
                responseMessages.Add(errorResponse);
            }

            return responseMessages;
        }

        #endregion

        #region MessageHandler

        private UiMessageHandlerBase GetMessageHanlder(Guid invokeId)
        {
            lock (_messageHandlerLock)
            {
                UiMessageHandlerBase uiMessageHandler;
                // Returns null when no handler is registered for the invoke ID.
                return !_messageHandlers.TryGetValue(invokeId, out uiMessageHandler) ? null : uiMessageHandler;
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
                    // The handler is told to unregister before it is dropped from the map, all
                    // while the lock is held.
                    _messageHandlers[invokeId].Unregister();
                    _messageHandlers.Remove(invokeId);
                }
            }
        }

        #endregion
    }
}
