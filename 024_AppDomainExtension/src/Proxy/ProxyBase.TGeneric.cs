/*
 * Turns calls made with plain values into calls on a marshaller of type TIMarshaller, whose
 * methods take carrier objects instead. Each helper wraps plain arguments with
 * ParameterCarrierFactory.Create, wraps interface arguments in marshaller objects and wraps
 * callbacks in holder objects (a null callback stays null), then invokes the delegate supplied by
 * the derived proxy. For Begin calls, the callee's CalleAsyncResultCarrier is wrapped in a
 * CallerAsyncResultCarrier that keeps the caller's asyncState, and that wrapper is handed to the
 * async callback holder. End and Cancel helpers accept only such a wrapper and unwrap it back to
 * the callee carrier. Disconnect tears down the remoting link of both the proxy and its
 * marshaller.
 */
using System;
using System.Runtime.Remoting;
using AppDomainExtension.Carriers.AbortCallback;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.CloseMeRequest;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.SubscriptionCallback;
using AppDomainExtension.Marshaller;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Ui;
using Fdt.Frame;
using Fdt.Frame.Storage;
using UserInfo = Fdt.UserInfo;
using AbortCallback = Cynorix.Communication.AbortCallback;

namespace AppDomainExtension.Proxy
{
    /// <summary>
    /// Generic layer over the non-generic ProxyBase. TIMarshaller has no constraint, so code that
    /// needs marshaller behaviour must cast, as Disconnect does with MarshallerBase.
    /// </summary>
    internal abstract class ProxyBase<TIMarshaller> : ProxyBase
    {
        /// <summary>
        /// Target of the forwarded calls, set by the constructor. The field is protected and not
        /// readonly, so derived classes can reassign it. Other classes in the assembly read it
        /// through WrappedMarshaller.
        /// </summary>
        protected TIMarshaller Marshaller;

        protected ProxyBase(TIMarshaller marshaller)
        {
            Marshaller = marshaller;
        }

        /// <summary>
        /// Disconnects this proxy from remoting first, then asks the wrapped marshaller to
        /// disconnect. The second step needs Marshaller to be a MarshallerBase.
        /// </summary>
        public override void Disconnect()
        {
            RemotingServices.Disconnect(this);
            (Marshaller as MarshallerBase).Disconnect();
        }

        /// <summary>
        /// Cancels a pending call. Any CallerAsyncResultCarrier is accepted, such as the one
        /// InvokeBegin returns, and the cancel delegate receives the callee-side carrier stored
        /// inside it.
        /// </summary>
        protected void InvokeCancel(System.Action<CalleAsyncResultCarrier> cancelMethod, IAsyncResult asyncResult)
        {
            var callerAsyncResultCarrier = asyncResult as CallerAsyncResultCarrier;
            if (callerAsyncResultCarrier == null)
            {
                // A null IAsyncResult and an IAsyncResult of any other type both end here. The
                // message passed is the parameter name.
                throw new ArgumentException("asyncResult");
            }

            cancelMethod(callerAsyncResultCarrier.GetCalleAsyncResultCarrier());
        }

        /// <summary>
        /// Uses the same unwrapping as InvokeCancel, for End methods that return nothing.
        /// Exceptions thrown by the end delegate are not caught here and reach the caller
        /// unchanged.
        /// </summary>
        protected void InvokeEndVoid(System.Action<CalleAsyncResultCarrier> endMethod, IAsyncResult asyncResult)
        {
            var callerAsyncResultCarrier = asyncResult as CallerAsyncResultCarrier;
            if (callerAsyncResultCarrier == null)
            {
                throw new ArgumentException("asyncResult");
            }

            endMethod(callerAsyncResultCarrier.GetCalleAsyncResultCarrier());
        }

        /// <summary>
        /// End helper for calls that return a value. It unwraps the caller carrier, lets the end
        /// delegate produce a ParameterCarrier&lt;TResult&gt; and returns that carrier's value. A
        /// null carrier gives default(TResult), for example 0 for int or null for string.
        /// </summary>
        protected TResult InvokeEnd<TResult>(System.Func<CalleAsyncResultCarrier, ParameterCarrier<TResult>> endMethod, IAsyncResult asyncResult)
        {
            var callerAsyncResultCarrier = asyncResult as CallerAsyncResultCarrier;
            if (callerAsyncResultCarrier == null)
            {
                throw new ArgumentException("asyncResult");
            }

            var result = endMethod(callerAsyncResultCarrier.GetCalleAsyncResultCarrier());

            return result == null ? default(TResult) : result.Get();
        }

        /// <summary>
        /// Begin helper with no arguments. It builds the callback holder inline, with the same null
        /// check SafeConstruct applies. It passes null as the carrier-side state, and keeps the
        /// caller's asyncState in the returned wrapper instead.
        /// </summary>
        protected IAsyncResult InvokeBegin(System.Func<CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, System.AsyncCallback callback, object asyncState)
        {
            var asyncCallbackCarrier = callback == null ? null : new CallerAsyncCallbackHolder(callback);
            // beginMethod returns the callee's own result carrier. The holder is linked to the
            // caller-side result only afterwards, in SafeCreateAsyncResultCarrier.
            var calleAsyncResult = beginMethod(asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Each argument gets its own carrier from ParameterCarrierFactory.Create before the call.
        /// The overloads for two to four arguments repeat this pattern with more carriers.
        /// </summary>
        protected IAsyncResult InvokeBegin<TArg1>(System.Func<ParameterCarrier<TArg1>, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, TArg1 arg1, System.AsyncCallback callback, object asyncState)
        {
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(ParameterCarrierFactory.Create(arg1), asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        protected IAsyncResult InvokeBegin<TArg1, TArg2>(System.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, TArg1 arg1, TArg2 arg2, System.AsyncCallback callback, object asyncState)
        {
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(ParameterCarrierFactory.Create(arg1), ParameterCarrierFactory.Create(arg2), asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// From three arguments on, the delegate type is AppDomainExtension.Marshaller.Func instead
        /// of System.Func. The wrapping and call pattern stays the same.
        /// </summary>
        protected IAsyncResult InvokeBegin<TArg1, TArg2, TArg3>(AppDomainExtension.Marshaller.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, ParameterCarrier<TArg3>, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, TArg1 arg1, TArg2 arg2, TArg3 arg3, System.AsyncCallback callback, object asyncState)
        {
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(ParameterCarrierFactory.Create(arg1), ParameterCarrierFactory.Create(arg2), ParameterCarrierFactory.Create(arg3), asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        protected IAsyncResult InvokeBegin<TArg1, TArg2, TArg3, TArg4>(AppDomainExtension.Marshaller.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, ParameterCarrier<TArg3>, ParameterCarrier<TArg4>, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, System.AsyncCallback callback, object asyncState)
        {
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(ParameterCarrierFactory.Create(arg1), ParameterCarrierFactory.Create(arg2), ParameterCarrierFactory.Create(arg3), ParameterCarrierFactory.Create(arg4), asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Progress-reporting variant. The progress callback is wrapped together with asyncState,
        /// so the progress holder carries the caller's state next to the callback. A null progress
        /// callback is passed on as null.
        /// </summary>
        protected IAsyncResult InvokeBegin(System.Func<CallerFdtProgressCallbackHolder, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(fdtProgressCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Same as the progress-only overload, with the argument carrier placed ahead of the two
        /// holders in the delegate call.
        /// </summary>
        protected IAsyncResult InvokeBegin<TArg1>(System.Func<ParameterCarrier<TArg1>, CallerFdtProgressCallbackHolder, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, TArg1 arg1, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            var carrier1 = ParameterCarrierFactory.Create(arg1);
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(carrier1, fdtProgressCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Two-argument progress variant; it keeps the same order of carriers, then the progress
        /// holder, then the async holder.
        /// </summary>
        protected IAsyncResult InvokeBegin<TArg1, TArg2>(AppDomainExtension.Marshaller.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, CallerFdtProgressCallbackHolder, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, TArg1 arg1, TArg2 arg2, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            var carrier1 = ParameterCarrierFactory.Create(arg1);
            var carrier2 = ParameterCarrierFactory.Create(arg2);
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(carrier1, carrier2, fdtProgressCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Typed-progress variant. The delegate's state parameter is plain object rather than
        /// ParameterCarrier&lt;object&gt;, which is why null is cast to object in the call.
        /// </summary>
        protected IAsyncResult InvokeBegin<TProgressArg>(System.Func<CallerFdtProgressCallbackHolder<TProgressArg>, CallerAsyncCallbackHolder, object, CalleAsyncResultCarrier> beginMethod, ProgressCallback<TProgressArg> progress, System.AsyncCallback callback, object asyncState)
        {
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(fdtProgressCallbackCarrier, asyncCallbackCarrier, (object)null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Combines one argument carrier with a typed progress holder, which is built with
        /// asyncState just like the untyped one.
        /// </summary>
        protected IAsyncResult InvokeBegin<TArg1, TProgressArg>(System.Func<ParameterCarrier<TArg1>, CallerFdtProgressCallbackHolder<TProgressArg>, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, TArg1 arg1, ProgressCallback<TProgressArg> progress, System.AsyncCallback callback, object asyncState)
        {
            var carrier1 = ParameterCarrierFactory.Create(arg1);
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(carrier1, fdtProgressCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Two arguments with typed progress; it uses AppDomainExtension.Marshaller.Func because of
        /// the number of delegate parameters.
        /// </summary>
        protected IAsyncResult InvokeBegin<TArg1, TArg2, TProgressArg>(AppDomainExtension.Marshaller.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, CallerFdtProgressCallbackHolder<TProgressArg>, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, TArg1 arg1, TArg2 arg2, ProgressCallback<TProgressArg> progress, System.AsyncCallback callback, object asyncState)
        {
            var carrier1 = ParameterCarrierFactory.Create(arg1);
            var carrier2 = ParameterCarrierFactory.Create(arg2);
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(carrier1, carrier2, fdtProgressCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// The synchronous overloads go through SafeGet, so a null result
        /// carrier yields default(TResult).
        /// </summary>
        protected TResult InvokeSynchronous<TResult>(System.Func<ParameterCarrier<TResult>> func)
        {
            // func is invoked directly with no async wrapper, and its result carrier may come back
            // null.
            var result = func();

            return SafeGet(result);
        }

        /// <summary>
        /// The single argument is wrapped before the call. Exceptions from func are not caught.
        /// </summary>
        protected TResult InvokeSynchronous<TArg1, TResult>(System.Func<ParameterCarrier<TArg1>, ParameterCarrier<TResult>> func, TArg1 arg1)
        {
            var result = func(ParameterCarrierFactory.Create(arg1));

            return SafeGet(result);
        }

        protected TResult InvokeSynchronous<TArg1, TArg2, TResult>(System.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, ParameterCarrier<TResult>> func, TArg1 arg1, TArg2 arg2)
        {
            var result = func(ParameterCarrierFactory.Create(arg1), ParameterCarrierFactory.Create(arg2));

            return SafeGet(result);
        }

        protected TResult InvokeSynchronous<TArg1, TArg2, TArg3, TResult>(System.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, ParameterCarrier<TArg3>, ParameterCarrier<TResult>> func, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            // Here the result carrier is unwrapped through SafeGet as well.
            return SafeGet(func(ParameterCarrierFactory.Create(arg1), ParameterCarrierFactory.Create(arg2), ParameterCarrierFactory.Create(arg3)));
        }

        /// <summary>
        /// Same shape as the three-argument overload, with a fourth carrier.
        /// </summary>
        protected TResult InvokeSynchronous<TArg1, TArg2, TArg3, TArg4, TResult>(System.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, ParameterCarrier<TArg3>, ParameterCarrier<TArg4>, ParameterCarrier<TResult>> func, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
        {
            return SafeGet(func(ParameterCarrierFactory.Create(arg1), ParameterCarrierFactory.Create(arg2), ParameterCarrierFactory.Create(arg3), ParameterCarrierFactory.Create(arg4)));
        }

        /// <summary>
        /// The five-argument form needs AppDomainExtension.Marshaller.Func for its delegate type.
        /// It still unwraps the result through SafeGet.
        /// </summary>
        protected TResult InvokeSynchronous<TArg1, TArg2, TArg3, TArg4, TArg5, TResult>(AppDomainExtension.Marshaller.Func<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, ParameterCarrier<TArg3>, ParameterCarrier<TArg4>, ParameterCarrier<TArg5>, ParameterCarrier<TResult>> func, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, TArg5 arg5)
        {
            return SafeGet(func(ParameterCarrierFactory.Create(arg1), ParameterCarrierFactory.Create(arg2), ParameterCarrierFactory.Create(arg3), ParameterCarrierFactory.Create(arg4), ParameterCarrierFactory.Create(arg5)));
        }

        /// <summary>
        /// With no arguments, there is nothing to wrap and no result to unwrap, so the delegate is
        /// called as it is.
        /// </summary>
        protected void InvokeSynchronousVoid(System.Action method)
        {
            method();
        }

        /// <summary>
        /// Void helpers only wrap each argument and call the delegate. There is no result carrier,
        /// so SafeGet plays no part.
        /// </summary>
        protected void InvokeSynchronousVoid<TArg1>(System.Action<ParameterCarrier<TArg1>> method, TArg1 arg1)
        {
            var carrier = ParameterCarrierFactory.Create(arg1);
            method(carrier);
        }

        protected void InvokeSynchronousVoid<TArg1, TArg2>(System.Action<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>> method, TArg1 arg1, TArg2 arg2)
        {
            var carrier1 = ParameterCarrierFactory.Create(arg1);
            var carrier2 = ParameterCarrierFactory.Create(arg2);
            method(carrier1, carrier2);
        }

        protected void InvokeSynchronousVoid<TArg1, TArg2, TArg3>(System.Action<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, ParameterCarrier<TArg3>> method, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            var carrier1 = ParameterCarrierFactory.Create(arg1);
            var carrier2 = ParameterCarrierFactory.Create(arg2);
            var carrier3 = ParameterCarrierFactory.Create(arg3);
            method(carrier1, carrier2, carrier3);
        }

        /// <summary>
        /// The four-argument void form builds all carriers first and then makes a single call.
        /// </summary>
        protected void InvokeSynchronousVoid<TArg1, TArg2, TArg3, TArg4>(System.Action<ParameterCarrier<TArg1>, ParameterCarrier<TArg2>, ParameterCarrier<TArg3>, ParameterCarrier<TArg4>> method, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
        {
            var carrier1 = ParameterCarrierFactory.Create(arg1);
            var carrier2 = ParameterCarrierFactory.Create(arg2);
            var carrier3 = ParameterCarrierFactory.Create(arg3);
            var carrier4 = ParameterCarrierFactory.Create(arg4);
            method(carrier1, carrier2, carrier3, carrier4);
        }


        /// <summary>
        /// Dataset variant. The dataset crosses as a DatasetMarshaller that is created
        /// unconditionally, so a null dataset is still wrapped. The progress and async holders
        /// follow the usual null rule.
        /// </summary>
        protected IAsyncResult InvokeBegin(System.Func<IDatasetRemoteable, CallerFdtProgressCallbackHolder, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, IDataset dataset, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(callback);
            var calleAsyncResult = beginMethod(new DatasetMarshaller(dataset), fdtProgressCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Widest Begin helper. Plain values go through ParameterCarrierFactory, the UI messaging
        /// and frame interfaces each get a new marshaller wrapper, and the close-me, progress and
        /// async callbacks each get a holder. The delegate's argument order matches this method's
        /// parameter order.
        /// </summary>
        protected IAsyncResult InvokeBegin(AppDomainExtension.Marshaller.Func<ParameterCarrier<string>, ParameterCarrier<int>, ParameterCarrier<string>, ParameterCarrier<TypeInfo>, IDtmUiMessagingRemoteable, ParameterCarrier<UserInfo>, IFrameRemoteable, CallerCloseMeRequestCallbackHolder, ParameterCarrier<Guid>, ParameterCarrier<bool>, CallerFdtProgressCallbackHolder, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, string dtmRootPath, int functionId, string initData, TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Guid invokeId, bool showIdentificationArea, ProgressCallback progressCallback, System.AsyncCallback callback, object asyncState)
        {
            // All three holders are built before the call, and each one is null when its callback
            // is null.
            var closeMeRequestCallbackCarrier = SafeConstruct(closeMeRequestCallback);
            var fdtProgressCallbackCarrier = SafeConstruct(progressCallback, asyncState);
            var asyncCallbackCarrier = SafeConstruct(callback);
            // The messaging and frame wrappers are created without null checks, so null inputs
            // still arrive as wrapper objects.
            var calleAsyncResult = beginMethod(ParameterCarrierFactory.Create(dtmRootPath), ParameterCarrierFactory.Create(functionId), ParameterCarrierFactory.Create(initData), ParameterCarrierFactory.Create(dtmTypeInfo), new DtmUiMessagingMarshaller(dtmUiMessaging), ParameterCarrierFactory.Create(userInfo), new FrameMarshaller(frame), closeMeRequestCallbackCarrier, ParameterCarrierFactory.Create(invokeId), ParameterCarrierFactory.Create(showIdentificationArea), fdtProgressCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Subscription variant. It builds three independent holders (progress, subscription and
        /// async), any of which may be null, and passes them in the delegate's order.
        /// </summary>
        protected IAsyncResult InvokeBegin(AppDomainExtension.Marshaller.Func<ParameterCarrier<SubscribeRequest>, CallerFdtProgressCallbackHolder, CallerSubscriptionCallbackHolder, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, SubscribeRequest request, ProgressCallback progress, SubscriptionCallback subscriptionCallback, System.AsyncCallback asyncCallback, object asyncState)
        {
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(asyncCallback);
            var subscriptionCallbackCarrier = SafeConstruct(subscriptionCallback);
            var calleAsyncResult = beginMethod(ParameterCarrierFactory.Create(request), fdtProgressCallbackCarrier, subscriptionCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }

        /// <summary>
        /// Connect variant. The abort holder is passed ahead of the progress holder, matching the
        /// delegate's signature. The local construction order has no bearing on the call.
        /// </summary>
        protected IAsyncResult InvokeBegin(AppDomainExtension.Marshaller.Func<ParameterCarrier<ConnectRequest>, CallerAbortCallbackHolder, CallerFdtProgressCallbackHolder, CallerAsyncCallbackHolder, ParameterCarrier<object>, CalleAsyncResultCarrier> beginMethod, ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, System.AsyncCallback asyncCallback, object asyncState)
        {
            var fdtProgressCallbackCarrier = SafeConstruct(progress, asyncState);
            var asyncCallbackCarrier = SafeConstruct(asyncCallback);
            var abortCallbackCarrier = SafeConstruct(abortCallback);
            var calleAsyncResult = beginMethod(ParameterCarrierFactory.Create(request), abortCallbackCarrier, fdtProgressCallbackCarrier, asyncCallbackCarrier, null);

            return SafeCreateAsyncResultCarrier(asyncCallbackCarrier, calleAsyncResult, asyncState);
        }


        /// <summary>
        /// Delegate shape for a remote lookup by key. The found flag comes back in a bool carrier,
        /// and the subset comes back as a remoteable out parameter.
        /// </summary>
        protected delegate ParameterCarrier<bool> TryGetDelegate(ParameterCarrier<string> key, out IDataSubsetRemoteable dataSubset);

        /// <summary>
        /// dataSubset is always assigned a new DataSubsetProxy, built around whatever the remote
        /// side placed in the out parameter. The flag is unwrapped with Get, not SafeGet.
        /// </summary>
        protected bool InvokeSynchronous(TryGetDelegate func, string key, out IDataSubset dataSubset)
        {
            IDataSubsetRemoteable dataSubsetRemoteable;
            var asString = func(ParameterCarrierFactory.Create(key), out dataSubsetRemoteable);

            dataSubset = new DataSubsetProxy(dataSubsetRemoteable);

            return asString.Get();
        }

        /// <summary>
        /// Trace variant; the trace is wrapped in a TraceMarshaller unconditionally.
        /// </summary>
        protected void InvokeSynchronousVoid(System.Action<ParameterCarrier<string>, ParameterCarrier<string>, ITraceRemoteable> method, string dtmRootPath, string dtmInitData, ITrace trace)
        {
            method(ParameterCarrierFactory.Create(dtmRootPath), ParameterCarrierFactory.Create(dtmInitData), new TraceMarshaller(trace));
        }

        /// <summary>
        /// Here a null trace is forwarded as null instead of being wrapped. The static function
        /// tag, root path and trace level each travel as carriers.
        /// </summary>
        protected void InvokeSynchronousVoid(System.Action<ParameterCarrier<Guid>, ParameterCarrier<string>, ITraceRemoteable, ParameterCarrier<TraceEventType>> method, Guid staticFunctionTag, string dtmRootPath, ITrace trace, TraceEventType traceLevel)
        {
            method(ParameterCarrierFactory.Create(staticFunctionTag), ParameterCarrierFactory.Create(dtmRootPath), trace == null ? null : new TraceMarshaller(trace), ParameterCarrierFactory.Create(traceLevel));
        }

        /// <summary>
        /// The frame crosses as a FrameMarshaller, and the other four values as carriers.
        /// </summary>
        protected void InvokeSynchronousVoid(AppDomainExtension.Marshaller.Action<ParameterCarrier<string>, ParameterCarrier<string>, ParameterCarrier<Guid>, ParameterCarrier<UserInfo>, IFrameRemoteable> method, string dtmRootPath, string dtmInitData, Guid dtmSystemTag, UserInfo userInfo, IFrame frame)
        {
            method(ParameterCarrierFactory.Create(dtmRootPath), ParameterCarrierFactory.Create(dtmInitData), ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(userInfo), new FrameMarshaller(frame));
        }

        /// <summary>
        /// The type id travels as a carrier, and the dataset as an unconditionally created
        /// DatasetMarshaller.
        /// </summary>
        protected void InvokeSynchronousVoid(System.Action<ParameterCarrier<Guid>, IDatasetRemoteable> method, Guid typeId, IDataset dataset)
        {
            method(ParameterCarrierFactory.Create(typeId), new DatasetMarshaller(dataset));
        }

        /// <summary>
        /// A null dataset is forwarded as null. The clone flag and the topology list travel as
        /// carriers.
        /// </summary>
        protected void InvokeSynchronousVoid(System.Action<IDatasetRemoteable, ParameterCarrier<bool>, ParameterCarrier<FdtList<ChangedTopologyNodes>>> method, IDataset dataset, bool isCloned, FdtList<ChangedTopologyNodes> newChildTopology)
        {
            method(dataset == null ? null : new DatasetMarshaller(dataset), ParameterCarrierFactory.Create(isCloned), ParameterCarrierFactory.Create(newChildTopology));
        }

        /// <summary>
        /// The parent channel is wrapped in a CommunicationChannelProxyMarshaller, or forwarded as
        /// null when absent.
        /// </summary>
        protected void InvokeSynchronousVoid(System.Action<ICommunicationChannelProxyRemoteable, ParameterCarrier<ConnectMode>> method, ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode)
        {
            method(parentCommunicationChannel == null ? null : new CommunicationChannelProxyMarshaller(parentCommunicationChannel), ParameterCarrierFactory.Create(onlineConnectMode));
        }

        /// <summary>
        /// End helper for calls whose result is a remoteable DTM proxy. Unlike the generic
        /// InvokeEnd, the delegate's return value is passed back as it is, with no carrier to
        /// unwrap.
        /// </summary>
        protected IDtmProxyRemoteable InvokeEnd(System.Func<CalleAsyncResultCarrier, IDtmProxyRemoteable> endMethod, IAsyncResult asyncResult)
        {
            var callerAsyncResultCarrier = asyncResult as CallerAsyncResultCarrier;
            if (callerAsyncResultCarrier == null)
            {
                throw new ArgumentException("asyncResult");
            }

            return endMethod(callerAsyncResultCarrier.GetCalleAsyncResultCarrier());
        }

        /// <summary>
        /// Null-tolerant unwrap. A null carrier gives default(T), for example false for bool;
        /// otherwise the result is whatever the carrier's Get returns.
        /// </summary>
        protected T SafeGet<T>(ParameterCarrier<T> carrier)
        {
            if (carrier == null)
            {
                return default(T);
            }

            return carrier.Get();
        }

        /// <summary>
        /// All SafeConstruct overloads share one rule: a null callback gives a null holder, so the
        /// callee receives null rather than a holder around nothing. The progress forms also store
        /// asyncState in the holder.
        /// </summary>
        private static CallerFdtProgressCallbackHolder SafeConstruct(ProgressCallback progressCallback, object asyncState)
        {
            if (progressCallback == null)
            {
                return null;
            }

            return new CallerFdtProgressCallbackHolder(progressCallback, asyncState);
        }

        /// <summary>
        /// Counterpart for ProgressCallback&lt;T&gt;; the holder's type parameter follows the
        /// callback's.
        /// </summary>
        private static CallerFdtProgressCallbackHolder<T> SafeConstruct<T>(ProgressCallback<T> progressCallback, object asyncState)
        {
            if (progressCallback == null)
            {
                return null;
            }

            return new CallerFdtProgressCallbackHolder<T>(progressCallback, asyncState);
        }

        /// <summary>
        /// Async callback holder. SafeCreateAsyncResultCarrier later links it to the caller-side
        /// result.
        /// </summary>
        private static CallerAsyncCallbackHolder SafeConstruct(System.AsyncCallback asyncCallback)
        {
            if (asyncCallback == null)
            {
                return null;
            }

            return new CallerAsyncCallbackHolder(asyncCallback);
        }

        /// <summary>
        /// Holder for the close-me request callback, used only by the widest Begin helper.
        /// </summary>
        private static CallerCloseMeRequestCallbackHolder SafeConstruct(CloseMeRequestHandler closeMeRequestCallback)
        {
            if (closeMeRequestCallback == null)
            {
                return null;
            }

            return new CallerCloseMeRequestCallbackHolder(closeMeRequestCallback);
        }

        /// <summary>
        /// Holder for the subscription callback, used only by the subscription Begin helper.
        /// </summary>
        private static CallerSubscriptionCallbackHolder SafeConstruct(SubscriptionCallback subscriptionCallback)
        {
            if (subscriptionCallback == null)
            {
                return null;
            }

            return new CallerSubscriptionCallbackHolder(subscriptionCallback);
        }

        /// <summary>
        /// Holder for the abort callback, used only by the connect Begin helper.
        /// </summary>
        private static CallerAbortCallbackHolder SafeConstruct(AbortCallback abortCallback)
        {
            if (abortCallback == null)
            {
                return null;
            }

            return new CallerAbortCallbackHolder(abortCallback);
        }

        /// <summary>
        /// Builds the caller-side IAsyncResult by wrapping the callee's result together with the
        /// caller's asyncState. This runs after beginMethod has returned, for every Begin helper.
        /// </summary>
        private IAsyncResult SafeCreateAsyncResultCarrier(CallerAsyncCallbackHolder callbackCarrier, CalleAsyncResultCarrier asyncResult, object asyncState)
        {
            var asyncResultCarrier = new CallerAsyncResultCarrier(asyncResult, asyncState);
            if (callbackCarrier != null)
            {
                // When a holder exists, it is given the same wrapper object that the caller gets
                // back. With no callback there is no holder and this step is skipped.
                callbackCarrier.SetAsyncResult(asyncResultCarrier);
            }

            return asyncResultCarrier;
        }

        /// <summary>
        /// Read-only access to the marshaller this proxy forwards to, for other classes in the
        /// assembly.
        /// </summary>
        internal TIMarshaller WrappedMarshaller
        {
            get
            {
                return Marshaller;
            }
        }
    }
}
