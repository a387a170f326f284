/*
 * Carries IFunction's FunctionInfo property and FunctionsChanged event through a marshaller/proxy
 * pair. When the real object raises FunctionsChanged, FunctionMarshaller wraps the tag and the
 * function info with ParameterCarrierFactory.Create and calls its remoteable handlers.
 * FunctionProxy, which is subscribed to the marshaller, unwraps them with SafeGet and calls the
 * local handlers. Each layer subscribes to the layer beneath it only while it has handlers of its
 * own.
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




	internal class FunctionMarshaller
		: MarshallerBase<IFunction>
		, IFunctionRemoteable
	{
		FunctionsChangedEventHandlerRemoteable _functionsChangedEventHandlerRemoteable;

		public event FunctionsChangedEventHandlerRemoteable FunctionsChanged
		{
			add		
			{
				// The first remoteable handler hooks the real object once. Later adds only extend
				// the chain, and removing the last handler unhooks the real object.
				if (_functionsChangedEventHandlerRemoteable == null)
				{
					RealObject.FunctionsChanged += RaiseFunctionsChanged;
				}
				_functionsChangedEventHandlerRemoteable += value;
			}
			remove		
			{
				_functionsChangedEventHandlerRemoteable -= value;
				if (_functionsChangedEventHandlerRemoteable == null)
				{
					RealObject.FunctionsChanged -= RaiseFunctionsChanged;
				}
			}
		}

		internal FunctionMarshaller(IFunction realObject)
		: base(realObject)
		{
		}

		public ParameterCarrier<FunctionInfo> FunctionInfo
		{
			// The value is read from the real object on each access and wrapped in a new carrier;
			// nothing is cached.
			get { return ParameterCarrierFactory.Create(RealObject.FunctionInfo); }
		}


		/// <summary>
		/// Matches the real object's FunctionsChanged signature and converts both arguments to
		/// carriers before forwarding them.
		/// </summary>
		void RaiseFunctionsChanged(Guid dtmSystemTag, FunctionInfo functions)
		{
			if(_functionsChangedEventHandlerRemoteable != null)
			{
				_functionsChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(functions));
			}
		}
	}


	internal class FunctionProxy
			: ProxyBase<IFunctionRemoteable>
			, IFunction
	{
		FunctionsChangedEventHandler _functionsChangedEventHandler;

		public event FunctionsChangedEventHandler FunctionsChanged
		{
			add		
			{
				if (_functionsChangedEventHandler == null)
				{
					Marshaller.FunctionsChanged += RaiseFunctionsChanged;
				}
				_functionsChangedEventHandler += value;
			}
			remove		
			{
				_functionsChangedEventHandler -= value;
				if (_functionsChangedEventHandler == null)
				{
					Marshaller.FunctionsChanged -= RaiseFunctionsChanged;
				}
			}
		}

		internal FunctionProxy(IFunctionRemoteable marshaller)
		: base(marshaller)
		{
		}

		public FunctionInfo FunctionInfo
		{
			get { return SafeGet(Marshaller.FunctionInfo); }
		}


		void RaiseFunctionsChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<FunctionInfo> functions)
		{
			if(_functionsChangedEventHandler != null)
			{
				_functionsChangedEventHandler(SafeGet(dtmSystemTag), SafeGet(functions));
			}
		}
	}
}
