/*
 * Forwards calls that arrive as carrier-wrapped arguments and caller-side callback holders to a
 * supplied delegate, then wraps the delegate's result for the way back. Each Begin overload builds
 * callee-side callback holders and unwraps parameters, then calls the begin delegate. It stores
 * the returned IAsyncResult in a map under a fresh Guid, marks the async callback holder ready,
 * and returns a carrier holding only that Guid. Cancel and End overloads turn the carrier back
 * into the stored IAsyncResult; End also removes the entry. Synchronous overloads unwrap
 * arguments, call the delegate and wrap its return value. Remoteable interface arguments become
 * proxies, and each non-null proxy is wrapped in a lifetime wrapper before the delegate sees it.
 */
using System;
using System.Collections.Generic;
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Ui;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using AppDomainExtension.Carriers.AbortCallback;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.CancelEvent;
using AppDomainExtension.Carriers.CloseMeRequest;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.SubscriptionCallback;
using AppDomainExtension.Proxy;

namespace AppDomainExtension.Marshaller
{
    /// <summary>
    /// TFdtInterface is the type of the wrapped implementation. Static fields of a generic class
    /// exist once per closed type, so every MarshallerBase&lt;X&gt; shares one async-result map,
    /// and that map is separate from the one used by MarshallerBase&lt;Y&gt;.
    /// </summary>
    internal abstract class MarshallerBase<TFdtInterface> : MarshallerBase
    {
        #region fields

        /// <summary>
        /// Set once by the constructor and never null-checked here; derived classes reach it
        /// through this protected field.
        /// </summary>
        protected TFdtInterface RealObject;

        /// <summary>
        /// Guards every read and write of AsyncResultMap, because Dictionary is not safe for
        /// concurrent use and Begin, Cancel and End calls can arrive on different threads.
        /// </summary>
        private static readonly object AsyncMapLock = new object();

        /// <summary>
        /// Maps the Guid inside a CalleAsyncResultCarrier to the real IAsyncResult. AddAsyncResult
        /// inserts entries, the End overloads remove them, and Cancel leaves them in place; an
        /// entry whose End is never called stays for the life of the process.
        /// </summary>
        private static readonly Dictionary<Guid, IAsyncResult> AsyncResultMap = new Dictionary<Guid, IAsyncResult>();

        #endregion

        #region ctor

        /// <summary>
        /// No validation: a null realObject is stored as given.
        /// </summary>
        protected MarshallerBase(TFdtInterface realObject)
        {
            this.RealObject = realObject;
        }

        #endregion

        #region protected funcs

        #region Invoke async

        /// <summary>
        /// Holders are built before the call so that the begin delegate receives plain delegates. A
        /// null progress or async holder becomes a null delegate argument instead of a failure. If
        /// beginMethod throws, nothing is added to the map and the async holder is never marked
        /// ready.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin(Func<ProgressCallback, AsyncCallback, object, IAsyncResult> beginMethod, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realFdtProgressCallback = SafeConstruct(progress);
            var realAsyncCallback = SafeConstruct(asyncCallback);
            // asyncState is passed through untouched, while every other argument is unwrapped by a
            // SafeGet overload.
            var realAsyncResult = beginMethod(SafeGet(realFdtProgressCallback), SafeGet(realAsyncCallback), asyncState);
            // The result is registered under a new Guid, and that Guid is the only thing the
            // caller receives back.
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            // SetReady comes only after registration, so by the time the holder is marked ready
            // the returned carrier's id already resolves in GetAsyncResult.
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Follows the same sequence with one parameter carrier; a null param1 reaches beginMethod
        /// as default(TArg1).
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1>(Func<TArg1, ProgressCallback, AsyncCallback, object, IAsyncResult> beginMethod,
                                                          ParameterCarrier<TArg1> param1, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realFdtProgressCallback = SafeConstruct(progress);
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(param1), SafeGet(realFdtProgressCallback), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Same sequence with two parameter carriers, unwrapped in order before the progress and
        /// async delegates.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1, TArg2>(Func<TArg1, TArg2, ProgressCallback, AsyncCallback, object, IAsyncResult> beginMethod,
                                                          ParameterCarrier<TArg1> param1, ParameterCarrier<TArg2> param2,
                                                          CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realFdtProgressCallback = SafeConstruct(progress);
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(param1), SafeGet(param2), SafeGet(realFdtProgressCallback), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// The holders are built in the order progress, async, abort, but the delegate receives the
        /// abort callback before the progress callback; the argument order follows the Func
        /// signature, not the construction order.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1>(Func<TArg1, AbortCallback, ProgressCallback, AsyncCallback, object, IAsyncResult> beginMethod,
                                                           ParameterCarrier<TArg1> param1, CallerAbortCallbackHolder abort,
                                                           CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realFdtProgressCallback = SafeConstruct(progress);
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAbortCallback = SafeConstruct(abort);
            var realAsyncResult = beginMethod(SafeGet(param1), SafeGet(realAbortCallback), SafeGet(realFdtProgressCallback), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Adds a subscription callback holder, which also becomes null when the caller passes
        /// none. The delegate receives progress, then subscription, then async callback.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1>(Func<TArg1, ProgressCallback, Cynorix.Communication.SubscriptionCallback, AsyncCallback, object, IAsyncResult> beginMethod,
                                                          ParameterCarrier<TArg1> param1, CallerFdtProgressCallbackHolder progress,
                                                          CallerSubscriptionCallbackHolder subscription, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realFdtProgressCallback = SafeConstruct(progress);
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realSubscriptionCallback = SafeConstruct(subscription);
            var realAsyncResult = beginMethod(SafeGet(param1), SafeGet(realFdtProgressCallback), SafeGet(realSubscriptionCallback), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Takes no progress callback: only the async callback holder is converted before the begin
        /// delegate is called.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin(Func<AsyncCallback, object, IAsyncResult> beginMethod, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Single-parameter variant without progress; same register-then-SetReady order as the
        /// others.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1>(Func<TArg1, AsyncCallback, object, IAsyncResult> beginMethod, ParameterCarrier<TArg1> param1, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(param1), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Two-parameter variant without progress.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1, TArg2>(Func<TArg1, TArg2, AsyncCallback, object, IAsyncResult> beginMethod, ParameterCarrier<TArg1> param1,
                                                                 ParameterCarrier<TArg2> param2, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(param1), SafeGet(param2), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Three-parameter variant without progress; arg3 is unwrapped like param1 and param2.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1, TArg2, TArg3>(Func<TArg1, TArg2, TArg3, AsyncCallback, object, IAsyncResult> beginMethod, ParameterCarrier<TArg1> param1,
                                                                        ParameterCarrier<TArg2> param2, ParameterCarrier<TArg3> arg3, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(param1), SafeGet(param2), SafeGet(arg3), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Four-parameter variant without progress.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1, TArg2, TArg3, TArg4>(Func<TArg1, TArg2, TArg3, TArg4, AsyncCallback, object, IAsyncResult> beginMethod, ParameterCarrier<TArg1> arg1,
                                                                               ParameterCarrier<TArg2> arg2, ParameterCarrier<TArg3> arg3, ParameterCarrier<TArg4> arg4, CallerAsyncCallbackHolder asyncCallback,
                                                                               object asyncState)
        {
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(arg1), SafeGet(arg2), SafeGet(arg3), SafeGet(arg4), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Uses the typed progress holder, so the begin delegate receives a
        /// ProgressCallback&lt;TArgProgress&gt; built by the generic SafeConstruct overload.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1, TArgProgress>(Func<TArg1, ProgressCallback<TArgProgress>, AsyncCallback, object, IAsyncResult> beginMethod,
                                                                        ParameterCarrier<TArg1> arg1, CallerFdtProgressCallbackHolder<TArgProgress> progress, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realFdtProgressCallback = SafeConstruct(progress);
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(arg1), SafeGet(realFdtProgressCallback), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Two parameters plus a typed progress callback; otherwise the same as the other Begin
        /// overloads.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin<TArg1, TArg2, TArgProgress>(Func<TArg1, TArg2, ProgressCallback<TArgProgress>, AsyncCallback, object, IAsyncResult> beginMethod,
                                                                               ParameterCarrier<TArg1> arg1, ParameterCarrier<TArg2> arg2, CallerFdtProgressCallbackHolder<TArgProgress> progress,
                                                                               CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realFdtProgressCallback = SafeConstruct(progress);
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realAsyncResult = beginMethod(SafeGet(arg1), SafeGet(arg2), SafeGet(realFdtProgressCallback), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }

        /// <summary>
        /// Looks up the entry without removing it (remove: false), so a later End call with the
        /// same carrier still finds the IAsyncResult. An unknown id throws ArgumentException before
        /// cancelMethod runs.
        /// </summary>
        protected void InvokeCancel(Action<IAsyncResult> cancelMethod, CalleAsyncResultCarrier asyncResultCarrier)
        {
            var asyncResult = GetAsyncResult(asyncResultCarrier, false);
            cancelMethod(asyncResult);
        }

        /// <summary>
        /// Removes the entry before calling endMethod. If endMethod throws, the entry is already
        /// gone, and any retry with the same carrier gets ArgumentException.
        /// </summary>
        protected void InvokeEndVoid(Action<IAsyncResult> endMethod, CalleAsyncResultCarrier asyncResultCarrier)
        {
            var asyncResult = GetAsyncResult(asyncResultCarrier);
            endMethod(asyncResult);
        }

        /// <summary>
        /// The end delegate's return value is wrapped through ParameterCarrierFactory for the trip
        /// back to the caller.
        /// </summary>
        protected ParameterCarrier<TResult> InvokeEnd<TResult>(Func<IAsyncResult, TResult> endMethod, CalleAsyncResultCarrier asyncResultCarrier)
        {
            var asyncResult = GetAsyncResult(asyncResultCarrier);
            return ParameterCarrierFactory.Create(endMethod(asyncResult));
        }

        /// <summary>
        /// A null result is returned as null. Otherwise the result, taken as DtmProxyProxy, is
        /// wrapped in a DtmProxyLifetimeWrapper, so the caller receives the wrapper and not the
        /// object returned by endMethod.
        /// </summary>
        protected IDtmProxy InvokeEnd(Func<IAsyncResult, IDtmProxy> endMethod, CalleAsyncResultCarrier asyncResultCarrier)
        {
            var asyncResult = GetAsyncResult(asyncResultCarrier);
            var result = endMethod(asyncResult);
            if (result == null)
            {
                return null;
            }
            return new LifetimeWrapper.DtmProxyLifetimeWrapper(result as DtmProxyProxy);
        }

        /// <summary>
        /// Precondition: asyncResultCarrier must be non-null, because .Id is read inside the lock.
        /// Example: Begin returns a carrier with id G; Cancel(G) leaves G in the map; End(G)
        /// returns the result and removes G; a second End(G) throws ArgumentException.
        /// </summary>
        protected IAsyncResult GetAsyncResult(CalleAsyncResultCarrier asyncResultCarrier, bool remove = true)
        {
            lock (AsyncMapLock)
            {
                // The lookup and the optional removal happen under one lock, so two concurrent End
                // calls for the same id cannot both succeed: the second finds no key and throws.
                if (!AsyncResultMap.ContainsKey(asyncResultCarrier.Id))
                {
                    throw new ArgumentException("Invalid IAsyncResult. Operation might have already been completed");
                }
                var asyncResult = AsyncResultMap[asyncResultCarrier.Id];
                if (remove)
                {
                    AsyncResultMap.Remove(asyncResultCarrier.Id);
                }
                return asyncResult;
            }
        }

        /// <summary>
        /// A null realAsyncResult is stored as given, since Dictionary accepts null values. A later
        /// GetAsyncResult then returns null to the cancel or end delegate.
        /// </summary>
        protected CalleAsyncResultCarrier AddAsyncResult(IAsyncResult realAsyncResult)
        {
            lock (AsyncMapLock)
            {
                // A fresh Guid per call gives each Begin its own key. Dictionary.Add would throw
                // if a key already existed.
                var carrier = new CalleAsyncResultCarrier(Guid.NewGuid());
                AsyncResultMap.Add(carrier.Id, realAsyncResult);
                return carrier;
            }
        }



        #endregion Invoke async

        #region Invoke sync

        /// <summary>
        /// The synchronous overloads do no bookkeeping: any exception from func propagates
        /// unchanged, and the return value is wrapped through ParameterCarrierFactory.
        /// </summary>
        protected ParameterCarrier<TResult> InvokeSynchronous<TResult>(Func<TResult> func)
        {
            return ParameterCarrierFactory.Create(func());
        }

        /// <summary>
        /// Each argument carrier goes through SafeGet, so a null carrier reaches func as
        /// default(TArg1) rather than throwing.
        /// </summary>
        protected ParameterCarrier<TResult> InvokeSynchronous<TResult, TArg1>(Func<TArg1, TResult> func, ParameterCarrier<TArg1> arg1)
        {
            return ParameterCarrierFactory.Create(func(SafeGet(arg1)));
        }

        protected ParameterCarrier<TResult> InvokeSynchronous<TResult, TArg1, TArg2>(Func<TArg1, TArg2, TResult> func, ParameterCarrier<TArg1> arg1, ParameterCarrier<TArg2> arg2)
        {
            return ParameterCarrierFactory.Create(func(SafeGet(arg1), SafeGet(arg2)));
        }

        protected ParameterCarrier<TResult> InvokeSynchronous<TResult, TArg1, TArg2, TArg3>(Func<TArg1, TArg2, TArg3, TResult> func, ParameterCarrier<TArg1> arg1,
                                                                                          ParameterCarrier<TArg2> arg2,
                                                                                          ParameterCarrier<TArg3> arg3)
        {
            return ParameterCarrierFactory.Create(func(SafeGet(arg1), SafeGet(arg2), SafeGet(arg3)));
        }

        protected ParameterCarrier<TResult> InvokeSynchronous<TResult, TArg1, TArg2, TArg3, TArg4>(Func<TArg1, TArg2, TArg3, TArg4, TResult> func, ParameterCarrier<TArg1> arg1,
                                                                                                 ParameterCarrier<TArg2> arg2, ParameterCarrier<TArg3> arg3, ParameterCarrier<TArg4> arg4)
        {
            return ParameterCarrierFactory.Create(func(SafeGet(arg1), SafeGet(arg2), SafeGet(arg3), SafeGet(arg4)));
        }

        /// <summary>
        /// The widest synchronous overload: five carriers are unwrapped left to right before func
        /// runs.
        /// </summary>
        protected ParameterCarrier<TResult> InvokeSynchronous<TResult, TArg1, TArg2, TArg3, TArg4, TArg5>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResult> func,
                                                                                                        ParameterCarrier<TArg1> arg1, ParameterCarrier<TArg2> arg2, ParameterCarrier<TArg3> arg3,
                                                                                                        ParameterCarrier<TArg4> arg4, ParameterCarrier<TArg5> arg5)
        {
            return ParameterCarrierFactory.Create(func(SafeGet(arg1), SafeGet(arg2), SafeGet(arg3), SafeGet(arg4), SafeGet(arg5)));
        }

        protected void InvokeSynchronousVoid(Action method)
        {
            method();
        }

        /// <summary>
        /// Void counterparts of InvokeSynchronous: the arguments are unwrapped the same way, and
        /// nothing is returned.
        /// </summary>
        protected void InvokeSynchronousVoid<TArg1>(Action<TArg1> method, ParameterCarrier<TArg1> arg1)
        {
            method(SafeGet(arg1));
        }

        protected void InvokeSynchronousVoid<TArg1, TArg2>(Action<TArg1, TArg2> method, ParameterCarrier<TArg1> arg1, ParameterCarrier<TArg2> arg2)
        {
            method(SafeGet(arg1), SafeGet(arg2));
        }

        protected void InvokeSynchronousVoid<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> method, ParameterCarrier<TArg1> arg1,
                                                                ParameterCarrier<TArg2> arg2,
                                                                ParameterCarrier<TArg3> arg3)
        {
            method(SafeGet(arg1), SafeGet(arg2), SafeGet(arg3));
        }

        protected void InvokeSynchronousVoid<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> method, ParameterCarrier<TArg1> arg1, ParameterCarrier<TArg2> arg2,
                                                                       ParameterCarrier<TArg3> arg3, ParameterCarrier<TArg4> arg4)
        {
            method(SafeGet(arg1), SafeGet(arg2), SafeGet(arg3), SafeGet(arg4));
        }
        
        #endregion Invoke sync

        #region Static

        /// <summary>
        /// Matches the shape of a TryGet-style lookup: it returns whether the key was found and
        /// yields the subset through an out parameter.
        /// </summary>
        protected delegate bool TryGetDelegate(string key, out IDataSubset dataSubset);


        /// <summary>
        /// Dataset begin variant. A non-null IDatasetRemoteable becomes a DatasetProxy, and that
        /// proxy is wrapped in a DatasetLifetimeWrapper; a null argument stays null all the way to
        /// beginMethod.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin(Func<IDataset, ProgressCallback, AsyncCallback, object, IAsyncResult> beginMethod, IDatasetRemoteable datasetRemoteable,
                                                   CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            var realFdtProgressCallback = SafeConstruct(progress);
            var realAsyncCallback = SafeConstruct(asyncCallback);
            var realInputDatasetProxy = SafeConstruct(datasetRemoteable, (IDatasetRemoteable remoteable) => new DatasetProxy(remoteable));
            var realAsyncResult = beginMethod(realInputDatasetProxy != null ? new LifetimeWrapper.DatasetLifetimeWrapper(realInputDatasetProxy) : null, SafeGet(realFdtProgressCallback), SafeGet(realAsyncCallback), asyncState);
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            SafeSetReady(realAsyncCallback);
            return asyncResultCarrier;
        }
        

        /// <summary>
        /// The connect-mode carrier is read with Get() directly, not SafeGet, so it must be
        /// non-null. The channel argument may be null and then reaches method as null.
        /// </summary>
        protected void InvokeSynchronousVoid(Action<ICommunicationChannelProxy, Cynorix.Dtm.ConnectMode> method, ICommunicationChannelProxyRemoteable parentCommunicationChannel, 
                                          ParameterCarrier<Cynorix.Dtm.ConnectMode> onlineConnectMode)
        {
            var dtmActivationHolder = SafeConstruct(parentCommunicationChannel, (ICommunicationChannelProxyRemoteable remoteable) => new CommunicationChannelProxyProxy(remoteable));
            method(dtmActivationHolder != null ? new LifetimeWrapper.CommunicationChannelProxyLifetimeWrapper(dtmActivationHolder) : null, onlineConnectMode.Get());
        }


        /// <summary>
        /// A null trace reaches method as null. Otherwise the trace passes through TraceProxy and
        /// TraceLifetimeWrapper, and the two string carriers fall back to null through SafeGet.
        /// </summary>
        protected void InvokeSynchronousVoid(Action<string, string, ITrace> method, ParameterCarrier<string> dtmRootPath, ParameterCarrier<string> dtmInitData, ITraceRemoteable trace)
        {
            var realTrace = SafeConstruct(trace, (ITraceRemoteable remoteable) => new TraceProxy(remoteable));
            method(SafeGet(dtmRootPath), SafeGet(dtmInitData), realTrace != null ? new LifetimeWrapper.TraceLifetimeWrapper(realTrace) : null);
        }
        
        /// <summary>
        /// dtmSystemTag is read with Get() and must be non-null. The other carriers use SafeGet,
        /// and a null frame is passed on as null.
        /// </summary>
        protected void InvokeSynchronousVoid(Action<string, string, Guid, UserInfo, IFrame> method, ParameterCarrier<string> dtmRootPath, ParameterCarrier<string> dtmInitData,
                                          ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<UserInfo> userInfo, IFrameRemoteable frame)
        {
            var realFrame = SafeConstruct(frame, (IFrameRemoteable remoteable) => new FrameProxy(remoteable));
            method(SafeGet(dtmRootPath), SafeGet(dtmInitData), dtmSystemTag.Get(), SafeGet(userInfo), realFrame != null ? new LifetimeWrapper.FrameLifetimeWrapper(realFrame) : null);
        }

        /// <summary>
        /// typeId must be non-null because it is read with Get(). A null dataset reaches method as
        /// null.
        /// </summary>
        protected void InvokeSynchronousVoid(Action<Guid, IDataset> method, ParameterCarrier<Guid> typeId, IDatasetRemoteable dataset)
        {
            var realDataset = SafeConstruct(dataset, (IDatasetRemoteable remoteable) => new DatasetProxy(remoteable));
            method(typeId.Get(), realDataset != null ? new LifetimeWrapper.DatasetLifetimeWrapper(realDataset) : null);
        }

        /// <summary>
        /// isCloned is read with Get() and must be non-null. newChildTopology falls back to null
        /// through SafeGet.
        /// </summary>
        protected void InvokeSynchronousVoid(Action<IDataset, bool, FdtList<ChangedTopologyNodes>> method, IDatasetRemoteable dataset, 
                                         ParameterCarrier<bool> isCloned, ParameterCarrier<FdtList<ChangedTopologyNodes>> newChildTopology)
        {
            var realDataset = SafeConstruct(dataset, (IDatasetRemoteable remoteable) => new DatasetProxy(remoteable));
            method(realDataset != null ? new LifetimeWrapper.DatasetLifetimeWrapper(realDataset) : null, isCloned.Get(), SafeGet(newChildTopology));
        }

        /// <summary>
        /// staticFunctionTag must be non-null. A null traceLevel carrier becomes
        /// default(TraceEventType) through SafeGet, and a null trace stays null.
        /// </summary>
        protected void InvokeSynchronousVoid(Action<Guid, string, ITrace, TraceEventType> method, ParameterCarrier<Guid> staticFunctionTag, ParameterCarrier<string> dtmRootPath, 
                                          ITraceRemoteable trace, ParameterCarrier<TraceEventType> traceLevel)
        {
            var realTrace = SafeConstruct(trace, (ITraceRemoteable remoteable) => new TraceProxy(trace));
            method(staticFunctionTag.Get(), SafeGet(dtmRootPath), realTrace != null ? new LifetimeWrapper.TraceLifetimeWrapper(realTrace) : null, SafeGet(traceLevel));
        }

        /// <summary>
        /// Adapts a TryGet-style call. The out value is wrapped in a DataSubsetMarshaller only when
        /// the lookup reports success. On false, dataSubset is null whatever the local out variable
        /// holds, and the bool is wrapped as a carrier.
        /// </summary>
        protected ParameterCarrier<bool> InvokeSynchronous(TryGetDelegate func, ParameterCarrier<string> key, out IDataSubsetRemoteable dataSubset)
        {
            var result = func(SafeGet(key), out var localDataSubset);
            dataSubset = result ? new DataSubsetMarshaller(localDataSubset) : null;
            return ParameterCarrierFactory.Create(result);
        }

        /// <summary>
        /// The widest Begin variant, with ten value or interface arguments plus callbacks.
        /// functionId, invokeId and showIdentificationArea are read with Get() and must be
        /// non-null. UI messaging and frame interfaces become proxies and then lifetime wrappers,
        /// or null when absent.
        /// </summary>
        protected CalleAsyncResultCarrier InvokeBegin(Func<string, int, string, TypeInfo, IDtmUiMessaging, UserInfo, IFrame, CloseMeRequestHandler, Guid, bool, ProgressCallback, AsyncCallback, object, IAsyncResult> beginMethod, 
                                                   ParameterCarrier<string> dtmRootPath, ParameterCarrier<int> functionId, ParameterCarrier<string> initData, ParameterCarrier<TypeInfo> dtmTypeInfo,
                                                   IDtmUiMessagingRemoteable dtmUiMessaging, ParameterCarrier<UserInfo> userInfo, IFrameRemoteable frame, CallerCloseMeRequestCallbackHolder closeMeRequestCallback, 
                                                   ParameterCarrier<Guid> invokeId, ParameterCarrier<bool> showIdentificationArea, CallerFdtProgressCallbackHolder progressCallback, CallerAsyncCallbackHolder asyncCallback, object asyncState)
        {
            // The close-me holder is built like the other callback holders; a null caller holder
            // yields a null CloseMeRequestHandler for beginMethod.
            var realCloseMeRequestCallbackHolder = SafeConstruct(closeMeRequestCallback);
            var realFdtProgressCallback = SafeConstruct(progressCallback);
            var realAsyncCallback = SafeConstruct(asyncCallback);

            var dtmUiMessagingProxy = SafeConstruct(dtmUiMessaging, (IDtmUiMessagingRemoteable marshaller) => new DtmUiMessagingProxy(marshaller));
            var frameProxy = SafeConstruct(frame, (IFrameRemoteable remoteable) => new FrameProxy(remoteable));

            var realAsyncResult = beginMethod(SafeGet(dtmRootPath), functionId.Get(), SafeGet(initData), SafeGet(dtmTypeInfo), dtmUiMessagingProxy != null ? new LifetimeWrapper.DtmUiMessagingLifetimeWrapper(dtmUiMessagingProxy) : null, 
                                              SafeGet(userInfo), frameProxy != null ? new LifetimeWrapper.FrameLifetimeWrapper(frameProxy) : null, SafeGet(realCloseMeRequestCallbackHolder), invokeId.Get(), showIdentificationArea.Get(), 
                                              SafeGet(realFdtProgressCallback), SafeGet(realAsyncCallback), asyncState);
            // The same register-before-ready order as the other Begin overloads applies here.
            var asyncResultCarrier = AddAsyncResult(realAsyncResult);
            // Has the same effect as SafeSetReady: nothing happens when no async callback was
            // supplied.
            realAsyncCallback?.SetReady();
            return asyncResultCarrier;
        }

        #region Invoke all Datatypes

        /// <summary>
        /// A non-null cancel holder is rebuilt on this side and its handler is passed to func; a
        /// null one passes a null handler. Whatever func returns is always placed in a new
        /// ProgressUiMarshaller for the caller.
        /// </summary>
        protected IProgressUiRemoteable InvokeSynchronous(Func<string, CancelEventHandler, IProgressUi> func, ParameterCarrier<string> message, CallerCancelEventHandlerHolder cancelEvent)
        {
            var cancelEventHandlerHolder = cancelEvent != null ? new CalleCancelEventHandlerHolder(cancelEvent) : null;
            return new ProgressUiMarshaller(func(SafeGet(message), cancelEventHandlerHolder != null ? cancelEventHandlerHolder.GetCancelEventHandler() : null));
        }

        #endregion

        #region Utils

        /// <summary>
        /// Turns an absent carrier into the type's default. Example: a null
        /// ParameterCarrier&lt;int&gt; yields 0, a null ParameterCarrier&lt;bool&gt; yields false,
        /// and a null ParameterCarrier&lt;string&gt; yields null.
        /// </summary>
        protected static T SafeGet<T>(ParameterCarrier<T> carrier)
        {
            return carrier == null ? default(T) : carrier.Get();
        }

        /// <summary>
        /// construct runs only for a non-null marshaller. The ProxyBase&lt;TMarshaller&gt;
        /// constraint ensures the factory builds a proxy over that same remoteable type.
        /// </summary>
        private static TProxy SafeConstruct<TMarshaller, TProxy>(TMarshaller marshaller, Func<TMarshaller, TProxy> construct) where TProxy : ProxyBase<TMarshaller>
        {
            return marshaller == null ? null : construct(marshaller);
        }

        /// <summary>
        /// Each Caller* holder from the caller side gets a matching Calle* holder here; a null
        /// input maps to null instead of an empty holder.
        /// </summary>
        private static CalleFdtProgressCallbackHolder SafeConstruct(CallerFdtProgressCallbackHolder progressCallbackHolder)
        {
            return progressCallbackHolder == null ? null : new CalleFdtProgressCallbackHolder(progressCallbackHolder);
        }

        /// <summary>
        /// Generic counterpart for typed progress holders, with the same null-to-null rule.
        /// </summary>
        private static CalleFdtProgressCallbackHolder<T> SafeConstruct<T>(CallerFdtProgressCallbackHolder<T> progressCallbackHolder)
        {
            return progressCallbackHolder == null ? null : new CalleFdtProgressCallbackHolder<T>(progressCallbackHolder);
        }

        private static CalleAsyncCallbackHolder SafeConstruct(CallerAsyncCallbackHolder asyncCallbackHolder)
        {
            return asyncCallbackHolder == null ? null : new CalleAsyncCallbackHolder(asyncCallbackHolder);
        }

        private static CalleCloseMeRequestCallbackHolder SafeConstruct(CallerCloseMeRequestCallbackHolder closeMeRequestCallbackHolder)
        {
            return closeMeRequestCallbackHolder == null ? null : new CalleCloseMeRequestCallbackHolder(closeMeRequestCallbackHolder);
        }

        private static CalleSubscriptionCallbackHolder SafeConstruct(CallerSubscriptionCallbackHolder subscriptionCallbackHolder)
        {
            return subscriptionCallbackHolder == null ? null : new CalleSubscriptionCallbackHolder(subscriptionCallbackHolder);
        }

        private static CalleAbortCallbackHolder SafeConstruct(CallerAbortCallbackHolder abortCallbackHolder)
        {
            return abortCallbackHolder == null ? null : new CalleAbortCallbackHolder(abortCallbackHolder);
        }

        /// <summary>
        /// Marks the holder ready when one exists and does nothing for null; every Begin overload
        /// calls it after AddAsyncResult.
        /// </summary>
        private static void SafeSetReady(CalleAsyncCallbackHolder callbackHolder)
        {
            callbackHolder?.SetReady();
        }

        /// <summary>
        /// These SafeGet overloads extract the plain delegate from a callee holder, yielding null
        /// when the holder itself is null.
        /// </summary>
        private static ProgressCallback SafeGet(CalleFdtProgressCallbackHolder progressCallbackHolder)
        {
            return progressCallbackHolder?.GetProgressCallback();
        }

        private static ProgressCallback<T> SafeGet<T>(CalleFdtProgressCallbackHolder<T> progressCallbackHolder)
        {
            return progressCallbackHolder?.GetProgressCallback();
        }

        private static AsyncCallback SafeGet(CalleAsyncCallbackHolder asyncCallbackHolder)
        {
            return asyncCallbackHolder?.GetAsyncCallback();
        }

        private static CloseMeRequestHandler SafeGet(CalleCloseMeRequestCallbackHolder closeMeRequestCallback)
        {
            return closeMeRequestCallback?.GetCloseCallback();
        }

        private static Cynorix.Communication.SubscriptionCallback SafeGet(CalleSubscriptionCallbackHolder subscriptionCallback)
        {
            return subscriptionCallback?.GetSubscriptionCallback();
        }

        /// <summary>
        /// The last extractor in the set; it returns null for a missing abort holder, and the
        /// abort-taking Begin overload passes that null on to beginMethod.
        /// </summary>
        private static AbortCallback SafeGet(CalleAbortCallbackHolder abortCallback)
        {
            return abortCallback?.GetAbortCallback();
        }

        #endregion

        #endregion

        #endregion
    }
}
