using System.Runtime.Serialization;
using AppDomainExtension.Carriers.Parameter;
using Fdt.Frame;

namespace AppDomainExtension
{
    /// <summary>
    /// Trace sink of the frame as seen from the other domain; each argument crosses inside a
    /// ParameterCarrier.
    /// </summary>
    internal interface ITraceRemoteable
    {
        void TraceEvent(ParameterCarrier<TraceEventType> eventType, ParameterCarrier<string> classification, ParameterCarrier<string> message, ParameterCarrier<ISerializable[]> data);
        void TraceEvent(ParameterCarrier<TraceEventType> eventType, ParameterCarrier<string> classification, ParameterCarrier<string> message);
    }
}
