// Stand-in for the FDT 2 standard's Fdt.Frame.ICommunicationChannelProxy interface.
using Cynorix.Communication;
using Fdt;

namespace Fdt.Frame
{
    public interface ICommunicationChannelProxy
    {
        ICommunication Communication { get; }
        IScanning Scanning { get; }
        ISubscription Subscription { get; }
        FdtList<BusCategory> SupportedProtocols { get; }
    }
}
