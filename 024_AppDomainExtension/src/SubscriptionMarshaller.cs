/*
 * Forwards the start and stop operations of a subscription between the plain ISubscription
 * interface and its remoteable form. SubscriptionProxy passes its arguments with the matching
 * SubscriptionMarshaller method to ProxyBase's InvokeBegin and InvokeEnd. SubscriptionMarshaller
 * passes the resulting carriers and holders with the real object's methods to MarshallerBase's
 * helpers. Neither operation has a Cancel method, so each one runs Begin and then End with the
 * handle that Begin returned.
 */
namespace AppDomainExtension
{
    using System;
    using AppDomainExtension.Carriers.Parameter;
    using AppDomainExtension.Carriers.AsyncResult;
    using Cynorix.Communication;
    using AppDomainExtension.Carriers.FdtProgress;
    using AppDomainExtension.Carriers.SubscriptionCallback;
    using AppDomainExtension.Carriers.AsyncCallback;
    using Fdt;

    internal class SubscriptionMarshaller : AppDomainExtension.Marshaller.MarshallerBase<Cynorix.Communication.ISubscription>, ISubscriptionRemoteable
    {
        internal SubscriptionMarshaller(Cynorix.Communication.ISubscription realObject) : 
                base(realObject)
        {
        }
        
        /// <summary>
        /// Besides progress and completion, initialization carries a third callback, the
        /// subscription callback, as a CallerSubscriptionCallbackHolder. Termination below takes no
        /// such callback.
        /// </summary>
        public CalleAsyncResultCarrier BeginSubscriptionInitialization(ParameterCarrier<SubscribeRequest> request, CallerFdtProgressCallbackHolder progress, CallerSubscriptionCallbackHolder subscriptionCallback, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return this.InvokeBegin(RealObject.BeginSubscriptionInitialization, request, progress, subscriptionCallback, callback, asyncState);
        }
        public ParameterCarrier<SubscribeResponse> EndSubscriptionInitialization(CalleAsyncResultCarrier asyncResult)
        {
            return this.InvokeEnd(RealObject.EndSubscriptionInitialization, asyncResult);
        }
        public CalleAsyncResultCarrier BeginSubscriptionTermination(ParameterCarrier<UnsubscribeRequest> request, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return this.InvokeBegin(RealObject.BeginSubscriptionTermination, request, progress, callback, asyncState);
        }
        public ParameterCarrier<UnsubscribeResponse> EndSubscriptionTermination(CalleAsyncResultCarrier asyncResult)
        {
            return this.InvokeEnd(RealObject.EndSubscriptionTermination, asyncResult);
        }
    }
    
    internal class SubscriptionProxy : AppDomainExtension.Proxy.ProxyBase<ISubscriptionRemoteable>, Cynorix.Communication.ISubscription
    {
        internal SubscriptionProxy(ISubscriptionRemoteable marshaller) : 
                base(marshaller)
        {
        }
        
        /// <summary>
        /// The SubscriptionCallback is handed to InvokeBegin as given. It is the marshaller side
        /// that receives it as a CallerSubscriptionCallbackHolder.
        /// </summary>
        public System.IAsyncResult BeginSubscriptionInitialization(Cynorix.Communication.SubscribeRequest request, Fdt.ProgressCallback progress, Cynorix.Communication.SubscriptionCallback subscriptionCallback, System.AsyncCallback callback, object asyncState)
        {
            return this.InvokeBegin((Marshaller.BeginSubscriptionInitialization), request, progress, subscriptionCallback, callback, asyncState);
        }
        public Cynorix.Communication.SubscribeResponse EndSubscriptionInitialization(System.IAsyncResult asyncResult)
        {
            return this.InvokeEnd((Marshaller.EndSubscriptionInitialization), asyncResult);
        }
        /// <summary>
        /// Passes one callback fewer than initialization: only progress and completion, with no
        /// subscription callback.
        /// </summary>
        public System.IAsyncResult BeginSubscriptionTermination(Cynorix.Communication.UnsubscribeRequest request, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            return this.InvokeBegin((Marshaller.BeginSubscriptionTermination), request, progress, callback, asyncState);
        }
        /// <summary>
        /// Returns the UnsubscribeResponse unwrapped from the carrier that the marshaller's
        /// EndSubscriptionTermination produces.
        /// </summary>
        public Cynorix.Communication.UnsubscribeResponse EndSubscriptionTermination(System.IAsyncResult asyncResult)
        {
            return this.InvokeEnd((Marshaller.EndSubscriptionTermination), asyncResult);
        }
    }
}
