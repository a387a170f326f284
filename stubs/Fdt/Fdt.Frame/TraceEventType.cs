// Stand-in for the FDT 2 standard's Fdt.Frame.TraceEventType: the trace level the frame sets on a DTM object.
namespace Fdt.Frame
{
    public enum TraceEventType
    {
        Critical,
        Error,
        Warning,
        Information,
        Verbose
    }
}
