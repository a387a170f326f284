/*
 * Forwards the asynchronous connect, transaction and disconnect operations of a communication
 * object across the marshaller and proxy pair. CommunicationProxy receives plain arguments and
 * delegates, and hands them with the matching marshaller method to ProxyBase's InvokeBegin,
 * InvokeCancel or InvokeEnd. CommunicationMarshaller receives carriers and callback holders, and
 * hands them with the matching real-object method to MarshallerBase's helpers of the same names.
 * Each operation follows the Begin/End pattern: the handle returned by a Begin call is what Cancel
 * and End of that same operation take back, and End returns the operation's response.
 */
namespace AppDomainExtension
{
    using System;
    using AppDomainExtension.Carriers.Parameter;
    using AppDomainExtension.Carriers.AsyncResult;
    using Cynorix.Communication;
    using AppDomainExtension.Carriers.FdtProgress;
    using AppDomainExtension.Carriers.AbortCallback;
    using AppDomainExtension.Carriers.AsyncCallback;
    using Fdt;

    internal class CommunicationMarshaller : AppDomainExtension.Marshaller.MarshallerBase<Cynorix.Communication.ICommunication>, ICommunicationRemoteable
    {
        internal CommunicationMarshaller(Cynorix.Communication.ICommunication realObject) : 
                base(realObject)
        {
        }
        
        /// <summary>
        /// Connect is the only operation here with an abort callback. It travels as a
        /// CallerAbortCallbackHolder next to the progress and completion holders, while the request
        /// and async state travel as ParameterCarriers.
        /// </summary>
        public CalleAsyncResultCarrier BeginConnect(ParameterCarrier<ConnectRequest> request, CallerAbortCallbackHolder abortCallback, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return this.InvokeBegin(RealObject.BeginConnect, request, abortCallback, progress, callback, asyncState);
        }
        public void CancelConnect(CalleAsyncResultCarrier asyncResult)
        {
            this.InvokeCancel(RealObject.CancelConnect, asyncResult);
        }
        /// <summary>
        /// EndConnect takes the same carrier that BeginConnect returned. Its ConnectResponse comes
        /// back wrapped in a ParameterCarrier for the proxy side to unpack.
        /// </summary>
        public ParameterCarrier<ConnectResponse> EndConnect(CalleAsyncResultCarrier asyncResult)
        {
            return this.InvokeEnd(RealObject.EndConnect, asyncResult);
        }
        /// <summary>
        /// The progress holder here is generic over the response list, unlike the plain holders of
        /// Connect and Disconnect. The communication reference Guid is wrapped in its own carrier,
        /// like the request.
        /// </summary>
        public CalleAsyncResultCarrier BeginCommunicationRequest(ParameterCarrier<FdtList<TransactionRequest>> request, ParameterCarrier<System.Guid> communicationReference, CallerFdtProgressCallbackHolder<FdtList<TransactionResponse>> progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return this.InvokeBegin(RealObject.BeginCommunicationRequest, request, communicationReference, progress, callback, asyncState);
        }
        public void CancelCommunicationRequest(CalleAsyncResultCarrier asyncResult)
        {
            this.InvokeCancel(RealObject.CancelCommunicationRequest, asyncResult);
        }
        public ParameterCarrier<FdtList<TransactionResponse>> EndCommunicationRequest(CalleAsyncResultCarrier asyncResult)
        {
            return this.InvokeEnd(RealObject.EndCommunicationRequest, asyncResult);
        }
        /// <summary>
        /// Disconnect has no abort callback, and this pair offers no Cancel method for it, so
        /// EndDisconnect is its only follow-up call.
        /// </summary>
        public CalleAsyncResultCarrier BeginDisconnect(ParameterCarrier<DisconnectRequest> request, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return this.InvokeBegin(RealObject.BeginDisconnect, request, progress, callback, asyncState);
        }
        public ParameterCarrier<DisconnectResponse> EndDisconnect(CalleAsyncResultCarrier asyncResult)
        {
            return this.InvokeEnd(RealObject.EndDisconnect, asyncResult);
        }
    }

    /// <summary>
    /// Implements the plain ICommunication. Its methods differ from the marshaller's only in taking
    /// and returning unwrapped values, with the conversion left to ProxyBase's helpers.
    /// </summary>
    internal class CommunicationProxy : AppDomainExtension.Proxy.ProxyBase<ICommunicationRemoteable>, Cynorix.Communication.ICommunication
    {
        internal CommunicationProxy(ICommunicationRemoteable marshaller) : 
                base(marshaller)
        {
        }
        
        public System.IAsyncResult BeginConnect(Cynorix.Communication.ConnectRequest request, Cynorix.Communication.AbortCallback abortCallback, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            // The marshaller method group is passed as a delegate, so InvokeBegin turns request,
            // callbacks and state into carriers before it makes the call.
            return this.InvokeBegin((Marshaller.BeginConnect), request, abortCallback, progress, callback, asyncState);
        }
        public void CancelConnect(System.IAsyncResult asyncResult)
        {
            this.InvokeCancel((Marshaller.CancelConnect), asyncResult);
        }
        public Cynorix.Communication.ConnectResponse EndConnect(System.IAsyncResult asyncResult)
        {
            return this.InvokeEnd((Marshaller.EndConnect), asyncResult);
        }
        public System.IAsyncResult BeginCommunicationRequest(Fdt.FdtList<Cynorix.Communication.TransactionRequest> request, System.Guid communicationReference, Fdt.ProgressCallback<Fdt.FdtList<Cynorix.Communication.TransactionResponse>> progress, System.AsyncCallback callback, object asyncState)
        {
            return this.InvokeBegin((Marshaller.BeginCommunicationRequest), request, communicationReference, progress, callback, asyncState);
        }
        public void CancelCommunicationRequest(System.IAsyncResult asyncResult)
        {
            this.InvokeCancel((Marshaller.CancelCommunicationRequest), asyncResult);
        }
        public Fdt.FdtList<Cynorix.Communication.TransactionResponse> EndCommunicationRequest(System.IAsyncResult asyncResult)
        {
            return this.InvokeEnd((Marshaller.EndCommunicationRequest), asyncResult);
        }
        public System.IAsyncResult BeginDisconnect(Cynorix.Communication.DisconnectRequest request, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            return this.InvokeBegin((Marshaller.BeginDisconnect), request, progress, callback, asyncState);
        }
        public Cynorix.Communication.DisconnectResponse EndDisconnect(System.IAsyncResult asyncResult)
        {
            return this.InvokeEnd((Marshaller.EndDisconnect), asyncResult);
        }
    }
}
