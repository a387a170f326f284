/*
 * Implements ITrace over a TraceProxy. Both TraceEvent overloads pass the event type,
 * classification and message straight to the proxy, and the longer overload also passes an
 * ISerializable array by the same reference.
 */
using System;
using Fdt;
using Fdt.Frame;
using AppDomainExtension.Proxy;
using System.Runtime.Serialization;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class TraceLifetimeWrapper : LifetimeWrapperBase<TraceProxy>, ITrace
    {
        internal TraceLifetimeWrapper(TraceProxy proxy)
            : base(proxy)
        {
        }

        public void TraceEvent(TraceEventType eventType, String classification, String message, ISerializable[] data)
        {
            Proxy.TraceEvent(eventType, classification, message, data);
        }

        public void TraceEvent(TraceEventType eventType, String classification, String message)
        {
            Proxy.TraceEvent(eventType, classification, message);
        }
}
}
