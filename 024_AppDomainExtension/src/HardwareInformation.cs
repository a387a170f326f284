/*
 * Forwards IHardwareInformation's asynchronous hardware scan through a marshaller/proxy pair.
 * HardwareInformationProxy turns plain calls into calls on an IHardwareInformationRemoteable, and
 * HardwareInformationMarshaller turns those carrier-typed calls into calls on the real object. The
 * scan follows the Begin/Cancel/End pattern: the IAsyncResult from BeginHardwareScan identifies
 * the scan for CancelHardwareScan and EndHardwareScan.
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
	using AppDomainExtension.Carriers.AsyncCallback;




	internal class HardwareInformationMarshaller
		: MarshallerBase<IHardwareInformation>
		, IHardwareInformationRemoteable
	{
		internal HardwareInformationMarshaller(IHardwareInformation realObject)
		: base(realObject)
		{
		}

		public CalleAsyncResultCarrier BeginHardwareScan(ParameterCarrier<Guid> protocolId, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
			// The protocol id, progress callback, completion callback and state all arrive already
			// wrapped. InvokeBegin passes them to the real BeginHardwareScan and returns a
			// CalleAsyncResultCarrier.
			return InvokeBegin(RealObject.BeginHardwareScan, protocolId, progress, callback, asyncState);
		}

		public void CancelHardwareScan(CalleAsyncResultCarrier asyncResult)
		{
			InvokeCancel( RealObject.CancelHardwareScan, asyncResult);
		}

		public ParameterCarrier<DeviceScanInfo> EndHardwareScan(CalleAsyncResultCarrier asyncResult)
		{
			return InvokeEnd (RealObject.EndHardwareScan, asyncResult);
		}
	}


	internal class HardwareInformationProxy
			: ProxyBase<IHardwareInformationRemoteable>
			, IHardwareInformation
	{
		internal HardwareInformationProxy(IHardwareInformationRemoteable marshaller)
		: base(marshaller)
		{
		}

		public IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			return InvokeBegin(Marshaller.BeginHardwareScan, protocolId, progress, callback, asyncState);
		}

		public void CancelHardwareScan(IAsyncResult asyncResult)
		{
			InvokeCancel( Marshaller.CancelHardwareScan, asyncResult);
		}

		public DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult)
		{
			// The DeviceScanInfo comes back from the marshaller in a carrier, and InvokeEnd yields
			// the plain value.
			return InvokeEnd (Marshaller.EndHardwareScan, asyncResult);
		}
	}
}
