/*
 * Exposes the channel set of a ChannelsProxy through IChannels by forwarding reads to the Proxy
 * that the base class holds. Channel entries are returned as CommunicationChannelLifetimeWrapper
 * objects rather than raw proxies. ChannelsChanged is relayed: while it has at least one
 * subscriber, the wrapper keeps a single handler of its own attached to the proxy.
 */
using System;
using System.Collections.Generic;
using Cynorix.Dtm.Channels;
using System.Linq;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class ChannelsLifetimeWrapper : LifetimeWrapperBase<ChannelsProxy>, IChannels
    {
        public event ChannelsChangedEventHandler ChannelsChanged
        {
            add
            {
                // Hook the proxy only on the first subscription. For example, adding A and then B
                // hooks the proxy once, and removing A keeps the hook because B remains.
                if (_channelsChangedEventHandler == null)
                {
                    Proxy.ChannelsChanged += RaiseChannelsChanged;
                }
                _channelsChangedEventHandler += value;
            }
            remove
            {
                _channelsChangedEventHandler -= value;
                // The field becomes null only after the last subscriber is removed, which is when
                // the proxy hook is dropped.
                if (_channelsChangedEventHandler == null)
                {
                    Proxy.ChannelsChanged -= RaiseChannelsChanged;
                }
            }
        }

        /// <summary>
        /// Combined delegate of all outside subscribers; its null state decides whether the proxy
        /// is hooked.
        /// </summary>
        private ChannelsChangedEventHandler _channelsChangedEventHandler;

        internal ChannelsLifetimeWrapper(ChannelsProxy proxy)
            : base(proxy)
        {

        }
        public CommunicationChannelInfo CommunicationChannelInfos
        {
            get { return Proxy.CommunicationChannelInfos; }
        }

        public IEnumerable<KeyValuePair<string, Cynorix.Communication.ICommunicationChannel>> CommunicationChannels
        {
            get
            {
                // Each read builds new wrappers, and ToArray fixes them so that enumerating the
                // result twice yields the same objects. The cast throws InvalidCastException for
                // any value that is not a CommunicationChannelProxy.
                return Proxy.CommunicationChannels.Select(pair => new KeyValuePair<string, Cynorix.Communication.ICommunicationChannel>(pair.Key, new CommunicationChannelLifetimeWrapper((CommunicationChannelProxy)pair.Value))).ToArray();
            }
        }

        /// <summary>
        /// Receives the proxy's event and passes both arguments unchanged to every current
        /// subscriber.
        /// </summary>
        private void RaiseChannelsChanged(Guid dtmSystemTag, CommunicationChannelInfo communicationChannelInfo)
        {
            if (_channelsChangedEventHandler != null)
            {
                _channelsChangedEventHandler(dtmSystemTag, communicationChannelInfo);
            }
        }
    }
}
