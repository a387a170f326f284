/*
 * Presents an already open connection as a communication provider. A connection request completes
 * asynchronously with the reference given at construction. Transaction requests go straight to the
 * wrapped TorteVoCommunicationProvider. Closing completes at once without any device traffic. Each
 * Begin call returns the operation object that its matching End call must receive; the connect,
 * disconnect and device type check hooks of the base class throw, so only this forwarding path is
 * usable.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Communication
{
    public class CommunicationProviderWrapper : CommunicationProviderBase
    {
        private readonly IDtmComponent _dtmComponent;
        private readonly Guid _communicationReference;
        private readonly TorteVoCommunicationProvider _wrappedCommunicationProvider;

        /// <summary>
        /// Passes null to the base constructor, so every call the wrapper overrides relies only on
        /// its own three fields.
        /// </summary>
        public CommunicationProviderWrapper(IDtmComponent dtmComponent, Guid communicationReference, TorteVoCommunicationProvider wrappedCommunicationProvider) : base(null)
        {
            _dtmComponent = dtmComponent;
            _communicationReference = communicationReference;
            _wrappedCommunicationProvider = wrappedCommunicationProvider;
        }

        public override IAsyncResult BeginGetConnection(AsyncCallback callback, object asyncState)
        {
            // The operation's work just returns the stored reference, so EndGetConnection yields
            // that same Guid and no new connection is opened.
            var dtmOperation = new Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<Guid>("DummyGetConnection",
                                                             context => _communicationReference,
                                                             callback,
                                                             asyncState);
            // Started asynchronously; the callback fires when the operation completes, and the
            // returned object is what EndGetConnection must receive.
            _dtmComponent.DtmOperation.Start(dtmOperation, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Asynchronous);
            return dtmOperation;
        }

        
        /// <summary>
        /// Gets the communication reference
        /// </summary>
        /// <param name="asyncResult">IAsyncResult</param>
        /// <returns>Connection guid</returns>
        public override Guid EndGetConnection(IAsyncResult asyncResult)
        {
            return Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<Guid>.End(asyncResult);
    }

        /// <summary>
        /// Starts comunication request
        /// </summary>
        /// <param name="request">Communication request.</param>
        /// <param name="communicationReference">Communication reference.</param>
        /// <param name="progress">Progress.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="asyncState">Async state.</param>
        /// <returns>The async result.</returns>
        public override IAsyncResult BeginCommunicationRequest(
            FdtList<TransactionRequest> request,
            Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress,
            AsyncCallback callback,
            object asyncState)
        {
#pragma warning disable 618
#pragma warning disable 612
            // Forwarded unchanged, using the reference the caller passes rather than the stored
            // one; warnings 612 and 618 (use of obsolete members) are silenced only around this
            // call.
            return _wrappedCommunicationProvider.BeginCommunicationRequest(request, communicationReference,progress,callback,asyncState);
#pragma warning restore 612
#pragma warning restore 618
        }

        /// <summary>
        /// Gets the transaction response.
        /// </summary>
        /// <param name="asyncResult">Async result.</param>
        /// <returns>Transaction response.</returns>
        public override FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            // The IAsyncResult must come from BeginCommunicationRequest above, because the wrapped
            // provider created that operation.
            return _wrappedCommunicationProvider.EndCommunicationRequest(asyncResult);
        }

        public override ManualDtmOperation BeginCloseConnection(Guid communicationReference, AsyncCallback callback)
        {
            // The operation marks itself completed as soon as it runs, so closing leaves the
            // shared connection open for the provider that owns it.
            var dtmOperation = new Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.ManualDtmOperation("DummyCloseConnection",
                                                             dtmOperation1 => dtmOperation1.SetCompleted(),
                                                             callback);
            _dtmComponent.DtmOperation.Start(dtmOperation, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Asynchronous);
            return dtmOperation;
        }

        public override void EndCloseConnection(IAsyncResult asyncResult)
        {
           // Ends the operation returned by BeginCloseConnection; the caller passes that object
           // back here.
           DtmOperation.End(asyncResult);
        }

        #region Methoden, die zum Verhindern doppelter DTMOperationen (GoOnline) benötigt werden 
        /// <summary>
        /// These three overrides throw NotSupportedException, so any base-class path that reaches
        /// connect, disconnect or device type checking through this wrapper fails at that point.
        /// </summary>
        protected override ConnectRequest CreateConnectRequest()
        {
            throw new NotSupportedException();
        }

        protected override DisconnectRequest CreateDisconnectRequest(Guid communicationReference)
        {
            throw new NotSupportedException();
        }

        protected override void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation, Guid communicationReference)
        {
            throw new NotSupportedException();
        } 
        #endregion

    }
}
