/*
 * Passes IStaticFunctionInformation's single synchronous query, GetStaticFunctions, from
 * StaticFunctionInformationProxy through an IStaticFunctionInformationRemoteable to
 * StaticFunctionInformationMarshaller and on to the real object. Between the two adapters, the
 * TypeInfo and the StaticFunctionInfo result travel in ParameterCarrier wrappers.
 */
namespace AppDomainExtension
{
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




	internal class StaticFunctionInformationMarshaller
		: MarshallerBase<IStaticFunctionInformation>
		, IStaticFunctionInformationRemoteable
	{
		internal StaticFunctionInformationMarshaller(IStaticFunctionInformation realObject)
		: base(realObject)
		{
		}

		public ParameterCarrier<StaticFunctionInfo> GetStaticFunctions(ParameterCarrier<TypeInfo> type)
		{
			// Blocks until the real object answers, then returns its StaticFunctionInfo inside a
			// carrier.
			return InvokeSynchronous(RealObject.GetStaticFunctions, type);
		}
	}


	internal class StaticFunctionInformationProxy
			: ProxyBase<IStaticFunctionInformationRemoteable>
			, IStaticFunctionInformation
	{
		internal StaticFunctionInformationProxy(IStaticFunctionInformationRemoteable marshaller)
		: base(marshaller)
		{
		}

		public StaticFunctionInfo GetStaticFunctions(TypeInfo type)
		{
			// The proxy gets the carrier back from the marshaller, and InvokeSynchronous yields
			// the plain StaticFunctionInfo.
			return InvokeSynchronous (Marshaller.GetStaticFunctions, type);
		}
	}
}
