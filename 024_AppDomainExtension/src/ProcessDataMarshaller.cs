/*
 * Exposes a real IProcessData through IProcessDataRemoteable using carrier types. Process data is
 * read asynchronously, IO signal info is set synchronously, and ProcessDataChanged notifications
 * are re-raised with their arguments wrapped. The real object's event is hooked only while at
 * least one remoteable handler is registered.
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
	using Cynorix.Dtm.IO;
	using AppDomainExtension.Carriers.AsyncCallback;




	internal class ProcessDataMarshaller
		: MarshallerBase<IProcessData>
		, IProcessDataRemoteable
	{
		/// <summary>
		/// Holds the remoteable handlers for ProcessDataChanged; null means the real object's event
		/// is not hooked.
		/// </summary>
		ProcessDataChangedEventHandlerRemoteable _processDataChangedEventHandlerRemoteable;

		public event ProcessDataChangedEventHandlerRemoteable ProcessDataChanged
		{
			add		
			{
				if (_processDataChangedEventHandlerRemoteable == null)
				{
					RealObject.ProcessDataChanged += RaiseProcessDataChanged;
				}
				_processDataChangedEventHandlerRemoteable += value;
			}
			remove		
			{
				_processDataChangedEventHandlerRemoteable -= value;
				if (_processDataChangedEventHandlerRemoteable == null)
				{
					RealObject.ProcessDataChanged -= RaiseProcessDataChanged;
				}
			}
		}

		internal ProcessDataMarshaller(IProcessData realObject)
		: base(realObject)
		{
		}


		/// <summary>
		/// Receives the real event and wraps the tag, the protocol id and the changed signal list
		/// in separate carriers before calling the remoteable handlers. With no handlers
		/// registered, it does nothing.
		/// </summary>
		void RaiseProcessDataChanged(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
		{
			if(_processDataChangedEventHandlerRemoteable != null)
			{
				_processDataChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(protocolId), ParameterCarrierFactory.Create(changedIOSignalInfos));
			}
		}
		/// <summary>
		/// This begin call takes no progress callback, and the class offers no cancel method for
		/// it.
		/// </summary>
		public CalleAsyncResultCarrier BeginGetProcessData(ParameterCarrier<Guid> protocolId, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
			return InvokeBegin(RealObject.BeginGetProcessData, protocolId, callback, asyncState);
		}

		public ParameterCarrier<ProcessDataInfo> EndGetProcessData(CalleAsyncResultCarrier asyncResult)
		{
			return InvokeEnd (RealObject.EndGetProcessData, asyncResult);
		}

		public void SetIOSignalInfo(ParameterCarrier<Guid> protocolId, ParameterCarrier<String> id, ParameterCarrier<String> frameApplicationTag, ParameterCarrier<bool> isLocked)
		{
			// Blocks until the real SetIOSignalInfo returns; no value is passed back.
			InvokeSynchronousVoid(RealObject.SetIOSignalInfo, protocolId, id, frameApplicationTag, isLocked);
		}
	}
}
