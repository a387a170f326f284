/*
 * Describes a channel that exposes communication, subscription, scanning and sub-topology as
 * separate remoteable interfaces, and the supported bus categories as a list in a
 * ParameterCarrier. It is the value type of the channel pairs in IChannelsRemoteable.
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

    internal interface ICommunicationChannelRemoteable 
    {
        ICommunicationRemoteable Communication { get; }
        ISubscriptionRemoteable Subscription { get; }
        IScanningRemoteable Scanning { get; }
        ISubTopologyRemoteable SubTopology { get; }
        ParameterCarrier<FdtList<Fdt.BusCategory>> SupportedProtocols { get; }
    }
}
