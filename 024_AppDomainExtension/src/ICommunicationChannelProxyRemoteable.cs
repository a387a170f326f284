/*
 * Describes a channel view that exposes communication, subscription and scanning as separate
 * remoteable interfaces, plus the supported bus categories in a ParameterCarrier. Unlike
 * ICommunicationChannelRemoteable, it has no SubTopology member.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Fdt;
using Cynorix.Dtm.Channels;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;

namespace  AppDomainExtension
{
    using Cynorix.Communication;
    using Cynorix.Dtm.Channels;

    internal interface ICommunicationChannelProxyRemoteable 
    {
        ICommunicationRemoteable Communication { get; }
        ISubscriptionRemoteable Subscription { get; }
        IScanningRemoteable Scanning { get; }
        ParameterCarrier<FdtList<Fdt.BusCategory>> SupportedProtocols { get; }   
    }
}
