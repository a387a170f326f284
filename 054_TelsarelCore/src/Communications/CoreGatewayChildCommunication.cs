/*
 * Serves as the base for gateway-side child channel communication: each public Begin method hands
 * a lambda to the DTM operation controller, and that lambda checks state before calling the
 * abstract Connect, Transaction or Disconnect. The matching End or Cancel method takes the
 * IAsyncResult that Begin returned. Connect refuses a DtmSystemTag already present in
 * OpenChildConnections, while transaction and disconnect refuse a reference that is absent. The
 * HART subclass in this document adds entries in Connect and removes them in Disconnect. Every
 * failure inside an operation is logged under the Begin method's name and rethrown unchanged.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Exceptions;
using System;
using System.Collections.Generic;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Interfaces;

namespace Telsarel.Core.Communications
{
    public abstract class CoreGatewayChildCommunication : IChildCommunication
    {
        private static readonly ICoreLogger Logger = LogManager<CoreGatewayChildCommunication>.GetLogger();

        /// <summary>
        /// Collection of all open channel connections. Communication reference is stored as key. Channel id and connection are stored as value tuple.
        /// </summary>
        public Dictionary<Guid, (string ChannelId, CoreChildConnection ConnectionDetails)> OpenChildConnections { get; set; }

        /// <summary>
        /// Source of both derived properties below; it is assigned in the constructor without a
        /// null check, so both throw NullReferenceException on access if it is null.
        /// </summary>
        protected ICoreDeviceModel CoreDeviceModel { get; set; }
        /// <summary>
        /// Resolved through CoreDeviceModel on every access rather than cached, so each operation
        /// sees the model's current DtmComponent.
        /// </summary>
        protected IDtmOperationController DtmOperationController => CoreDeviceModel.DtmComponent.DtmOperation;
        protected ICoreDeviceCommunication CoreDeviceCommunication => CoreDeviceModel.CoreDeviceCommunication;

        protected CoreGatewayChildCommunication(ICoreDeviceModel coreDeviceModel)
        {
            CoreDeviceModel = coreDeviceModel;
            // Starts empty, with one entry per communication reference Guid.
            OpenChildConnections = new Dictionary<Guid, (string ChannelId, CoreChildConnection ConnectionDetails)>();
        }
        /// <summary>
        /// Runs only after the connect wait succeeded and the request's DtmSystemTag is not yet a
        /// key; later Transaction and Disconnect calls pass their key checks only if the
        /// implementation adds an entry under the reference they will use.
        /// </summary>
        protected abstract ConnectResponse Connect(DtmOperationCancellationToken cancellationToken, string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback);

        /// <summary>
        /// Runs only when the device model reports online and communicationReference is already a
        /// key in OpenChildConnections.
        /// </summary>
        protected abstract FdtList<TransactionResponse> Transaction(DtmOperationCancellationToken cancellationToken, string channelId, FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress);

        /// <summary>
        /// Receives no cancellation token, unlike Connect and Transaction; runs only after the
        /// online and reference checks in BeginDisconnect.
        /// </summary>
        protected abstract DisconnectResponse Disconnect(string channelId, DisconnectRequest request, ProgressCallback progress);

        #region IChannelCommunication

        #region Connect

        /// <summary>
        /// Passes the literal "ChildConnection" as the string argument to Execute, as
        /// BeginDisconnect does, where BeginCommunicationRequest passes channelId.
        /// </summary>
        public IAsyncResult BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            return this.DtmOperationController.Execute<ConnectResponse>(
                (context, token) =>
                {
                    try
                    {
                        // Connect waits on the device communication's connect signal, passing
                        // 10000, instead of reading IsOnline as the other operations do; a false
                        // result rejects the request with a communication error.
                        if (CoreDeviceModel.CoreDeviceCommunication.WaitForConnectSignal(10000))
                        {
                            // Keyed by DtmSystemTag, so a second connect with the same tag fails
                            // with FdtOperationFailedException before the subclass is reached.
                            if (!this.OpenChildConnections.ContainsKey(request.DtmSystemTag))
                            {
                                return Connect(token, channelId, request, progress, abortCallback);
                            }
                            throw new FdtOperationFailedException("Connection already exists");
                        }
                        else
                            throw new FdtCommunicationErrorException("Invalid DTM Online State, please set DTM on-line first.");
                    }
                    catch (Exception e)
                    {
                        // The bare throw rethrows the original exception with its stack trace
                        // after logging.
                        Logger.Error(e, nameof(BeginConnect));
                        throw;
                    }
                },
                callback,
                asyncState,
                DtmOperationExecutionType.Normal,
                DtmOperationThreadType.Normal,
                "ChildConnection",
                nameof(BeginConnect));
        }

        public void CancelConnect(IAsyncResult asyncResult)
        {
            // Cancels through the static DtmOperation helper using only the handle, not through
            // the controller.
            DtmOperation.Cancel(asyncResult);
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
            // Must receive the IAsyncResult returned by BeginConnect; the type argument matches
            // the ConnectResponse used in its Execute call.
            return DtmOperation<ConnectResponse>.End(asyncResult);
        }

        #endregion

        #region Transaction

        public IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            return this.DtmOperationController.Execute<FdtList<TransactionResponse>>(
                (context, token) =>
                {
                    try
                    {
                        // Unlike connect, this reads IsOnline directly with no wait.
                        if (CoreDeviceModel.IsOnline)
                        {
                            // The reference must have been registered by a successful Connect;
                            // otherwise FdtInvalidReferenceException is thrown and logged.
                            if (this.OpenChildConnections.ContainsKey(communicationReference))
                            {
                                return Transaction(token, channelId, request, communicationReference, progress);
                            }
                            else
                                throw new FdtInvalidReferenceException("Invalid communication reference");
                        }
                        else
                            throw new FdtCommunicationErrorException("Invalid DTM Online State, please set DTM on-line first.");
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, nameof(BeginCommunicationRequest));
                        throw;
                    }                    
                },
                callback,
                asyncState,
                DtmOperationExecutionType.Normal,
                DtmOperationThreadType.Normal,
                channelId,
                nameof(BeginCommunicationRequest));
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            // The type argument must match the FdtList<TransactionResponse> used in
            // BeginCommunicationRequest's Execute call.
            return DtmOperation<FdtList<TransactionResponse>>.End(asyncResult);
        }

        #endregion

        #region Disconnect

        public IAsyncResult BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {             
            return this.DtmOperationController.Execute<DisconnectResponse>(
                (context, token) =>
                    {
                        //If device online disconnect is allowed, means disconnect DTM - e.g. edit device type in gateway
                        try
                        {
                            if (CoreDeviceModel.IsOnline)
                            {
                                // Looks up request.CommunicationReference, so the disconnect
                                // request must carry the same Guid the connection was registered
                                // under.
                                if (this.OpenChildConnections.ContainsKey(request.CommunicationReference))
                                {
                                    return Disconnect(channelId, request, progress);
                                }
                                else
                                    throw new FdtInvalidReferenceException("Invalid communication reference");
                            }
                            else
                                throw new FdtCommunicationErrorException("Invalid DTM Online State, please set DTM on-line first.");
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e, nameof(BeginDisconnect));
                            throw;
                        }
                    }, 
                callback, 
                asyncState, 
                DtmOperationExecutionType.Normal, 
                DtmOperationThreadType.Normal, 
                "ChildConnection",
                nameof(BeginDisconnect));
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            return DtmOperation<DisconnectResponse>.End(asyncResult);
        }

        #endregion

        #endregion
      
    }
}
