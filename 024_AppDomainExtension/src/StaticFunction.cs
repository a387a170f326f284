/*
 * Adapts IStaticFunction through a marshaller/proxy pair. It covers synchronous Init, cancellable
 * Execute in Begin/Cancel/End form, Release in Begin/End form, and disposal. StaticFunctionProxy
 * forwards each call to its IStaticFunctionRemoteable, and StaticFunctionMarshaller forwards the
 * carrier-typed calls to the real IStaticFunction, so results travel back through both layers.
 * When the proxy's marshaller is a StaticFunctionMarshaller, disposing the proxy also disposes the
 * real object, if that object is disposable.
 */
namespace AppDomainExtension
{
	using System;

	using Fdt;


	using Fdt.Frame;
	using Fdt.Frame.Storage;

	using Cynorix.Dtm;
	using AppDomainExtension.Marshaller;
	using AppDomainExtension.Proxy;
	using AppDomainExtension.Carriers.AsyncResult;
	using AppDomainExtension.Carriers.FdtProgress;
	using AppDomainExtension.Carriers.Parameter;
	using Cynorix.Dtm.Functions;
	using AppDomainExtension.Carriers.AsyncCallback;




	internal class StaticFunctionMarshaller
		: MarshallerBase<IStaticFunction>
		, IDisposable
		, IStaticFunctionRemoteable
	{
		internal StaticFunctionMarshaller(IStaticFunction realObject)
		: base(realObject)
		{
		}

		/// <summary>
		/// The real object may not implement IDisposable. In that case the cast yields null and
		/// nothing is disposed.
		/// </summary>
		public void Dispose()
		{
			(RealObject as IDisposable)?.Dispose();
		}

		/// <summary>
		/// The trace object is passed as an ITraceRemoteable rather than inside a carrier, while
		/// the tag, root path and trace level are carriers.
		/// </summary>
		public void Init(ParameterCarrier<Guid> staticFunctionTag, ParameterCarrier<string> dtmRootPath, ITraceRemoteable trace, ParameterCarrier<TraceEventType> traceLevel)
		{
			InvokeSynchronousVoid(RealObject.Init, staticFunctionTag, dtmRootPath, trace, traceLevel);
		}

		public CalleAsyncResultCarrier BeginExecute(ParameterCarrier<int> functionId, ParameterCarrier<FdtList<FunctionArgument>> parameters, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
			return InvokeBegin(RealObject.BeginExecute, functionId, parameters, progress, callback, asyncState);
		}

		public void CancelExecute(CalleAsyncResultCarrier asyncResult)
		{
			InvokeCancel( RealObject.CancelExecute, asyncResult);
		}

		public ParameterCarrier<FunctionResult> EndExecute(CalleAsyncResultCarrier asyncResult)
		{
			return InvokeEnd (RealObject.EndExecute, asyncResult);
		}

		/// <summary>
		/// Release has a Begin and an End method but no cancel method. Because EndRelease returns
		/// nothing, InvokeEndVoid is used instead of InvokeEnd.
		/// </summary>
		public CalleAsyncResultCarrier BeginRelease(CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
			return InvokeBegin(RealObject.BeginRelease, progress, callback, asyncState);
		}

		public void EndRelease(CalleAsyncResultCarrier asyncResult)
		{
			InvokeEndVoid( RealObject.EndRelease, asyncResult);
		}
	}


	internal class StaticFunctionProxy
			: ProxyBase<IStaticFunctionRemoteable>
			, IStaticFunction, IDisposable
	{
		internal StaticFunctionProxy(IStaticFunctionRemoteable marshaller)
		: base(marshaller)
		{
		}

		public void Dispose()
		{
			Marshaller.Dispose();
		}

		public void Init(Guid staticFunctionTag, String dtmRootPath, ITrace trace, TraceEventType traceLevel)
		{
			// Runs synchronously. The plain ITrace is handed to the helper together with the
			// marshaller's Init, which expects an ITraceRemoteable.
			InvokeSynchronousVoid (Marshaller.Init, staticFunctionTag, dtmRootPath, trace, traceLevel);
		}

		public IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			return InvokeBegin(Marshaller.BeginExecute, functionId, parameters, progress, callback, asyncState);
		}

		public void CancelExecute(IAsyncResult asyncResult)
		{
			InvokeCancel( Marshaller.CancelExecute, asyncResult);
		}

		public FunctionResult EndExecute(IAsyncResult asyncResult)
		{
			return InvokeEnd (Marshaller.EndExecute, asyncResult);
		}

		public IAsyncResult BeginRelease(ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			return InvokeBegin(Marshaller.BeginRelease, progress, callback, asyncState);
		}

		public void EndRelease(IAsyncResult asyncResult)
		{
			InvokeEndVoid( Marshaller.EndRelease, asyncResult);
		}
	}
}
