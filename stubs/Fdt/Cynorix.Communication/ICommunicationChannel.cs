// Stand-in for the FDT 2 standard's Cynorix.Communication.ICommunicationChannel interface.
using Fdt;

namespace Cynorix.Communication
{
    public interface ICommunicationChannel
    {
        ICommunication Communication { get; }
        IScanning Scanning { get; }
        ISubTopology SubTopology { get; }
        ISubscription Subscription { get; }
        FdtList<BusCategory> SupportedProtocols { get; }
    }
}
