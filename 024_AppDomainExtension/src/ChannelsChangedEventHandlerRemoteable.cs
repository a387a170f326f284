/*
 * Defines a handler signature taking a system tag and a CommunicationChannelInfo, each wrapped in
 * a ParameterCarrier.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Dtm.Channels;

namespace  AppDomainExtension
{
    internal delegate void ChannelsChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Cynorix.Dtm.Channels.CommunicationChannelInfo> communicationChannelInfo);
}
