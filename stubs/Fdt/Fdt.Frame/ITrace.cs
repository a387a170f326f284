// Stand-in for the FDT 2 standard's Fdt.Frame.ITrace interface.
using System;
using System.Runtime.Serialization;

namespace Fdt.Frame
{
    public interface ITrace
    {
        void TraceEvent(TraceEventType eventType, String classification, String message, ISerializable[] data);
        void TraceEvent(TraceEventType eventType, String classification, String message);
    }
}
