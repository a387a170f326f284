/*
 * Bridges ICommandFunction through a pair of adapters. CommandFunctionMarshaller wraps a real
 * ICommandFunction and exposes it as ICommandFunctionRemoteable, whose signatures use carrier and
 * callback-holder types. CommandFunctionProxy wraps any ICommandFunctionRemoteable and presents
 * the plain ICommandFunction again. A call runs from the proxy to the marshaller to the real
 * object, and each method hands its target method and arguments to a base-class helper that
 * bridges the two signatures. The IAsyncResult returned by BeginExecute is the handle the caller
 * later passes to CancelExecute or EndExecute.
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




	internal class CommandFunctionMarshaller
		: MarshallerBase<ICommandFunction>
		, ICommandFunctionRemoteable
	{
		internal CommandFunctionMarshaller(ICommandFunction realObject)
		: base(realObject)
		{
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
			// The function result comes back inside a ParameterCarrier, and the proxy's EndExecute
			// unwraps it again through its own InvokeEnd.
			return InvokeEnd (RealObject.EndExecute, asyncResult);
		}
	}


	internal class CommandFunctionProxy
			: ProxyBase<ICommandFunctionRemoteable>
			, ICommandFunction
	{
		internal CommandFunctionProxy(ICommandFunctionRemoteable marshaller)
		: base(marshaller)
		{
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
	}
}
