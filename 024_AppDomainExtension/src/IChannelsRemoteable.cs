/*
 * Describes channel access: the channel info comes in a ParameterCarrier, and the channels come as
 * string-keyed pairs of ICommunicationChannelRemoteable rather than carriers. It also exposes an
 * event with the ChannelsChangedEventHandlerRemoteable signature.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Fdt;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;

namespace  AppDomainExtension
{
    using Cynorix.Dtm.Channels;
    using System.Collections.Generic;

    internal interface IChannelsRemoteable
    {
        ParameterCarrier<CommunicationChannelInfo> CommunicationChannelInfos { get; }
        IEnumerable<KeyValuePair<string, ICommunicationChannelRemoteable>> CommunicationChannels { get; }
        event ChannelsChangedEventHandlerRemoteable ChannelsChanged;
    }
}
