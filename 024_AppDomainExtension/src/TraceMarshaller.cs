/*
 * Forwards trace events that arrive as carriers to the real ITrace. Both overloads, with and
 * without a serializable data array, go through InvokeSynchronousVoid, so nothing is returned.
 */
using System.Runtime.Serialization;
using Fdt.Frame;

namespace AppDomainExtension
{
using Carriers.CancelEvent;
using Carriers.Parameter;
using Marshaller;

internal class TraceMarshaller : MarshallerBase<ITrace>, ITraceRemoteable {
	internal TraceMarshaller(ITrace realObject) : base(realObject) {
	}

	public void TraceEvent(ParameterCarrier<TraceEventType> eventType, ParameterCarrier<string> classification, ParameterCarrier<string> message, ParameterCarrier<ISerializable[]> data) {
		InvokeSynchronousVoid(RealObject.TraceEvent, eventType, classification, message, data);
	}
		
	public void TraceEvent(ParameterCarrier<TraceEventType> eventType, ParameterCarrier<string> classification, ParameterCarrier<string> message) {
		InvokeSynchronousVoid(RealObject.TraceEvent, eventType, classification, message);
	}
}
} // namespace
