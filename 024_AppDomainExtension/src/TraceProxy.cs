/*
 * Implements ITrace for the calling side by passing each trace event to an ITraceRemoteable, whose
 * methods take carriers, through InvokeSynchronousVoid.
 */
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.CancelEvent;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Proxy;
using System.Runtime.Serialization;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Fdt.Frame;
using Fdt.Frame.Ui;
using Fdt.Frame.Storage;
using Cynorix.Communication;

namespace AppDomainExtension
{
internal class TraceProxy: ProxyBase<ITraceRemoteable>, ITrace {
  internal TraceProxy(ITraceRemoteable marshaller): base(marshaller) {
  } // ctor


	/// <summary>
	/// The data array is carried as a single ISerializable[] parameter. The shorter overload below
	/// maps to the marshaller's three-argument overload instead of sending a null array.
	/// </summary>
	public void TraceEvent(TraceEventType eventType, string classification, string message, ISerializable[] data)	{
		InvokeSynchronousVoid(Marshaller.TraceEvent, eventType, classification, message, data);
	}

	public void TraceEvent(TraceEventType eventType, string classification, string message)	{
		InvokeSynchronousVoid(Marshaller.TraceEvent, eventType, classification, message);
	}
} // class
} // namespace
