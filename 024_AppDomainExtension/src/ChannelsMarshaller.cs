/*
 * Carries the channel registry across a boundary in two halves. ChannelsMarshaller wraps a real
 * IChannels behind IChannelsRemoteable and wraps its values in ParameterCarrier objects and
 * CommunicationChannelMarshaller objects. ChannelsProxy wraps that remoteable and presents
 * IChannels again, using SafeGet and CommunicationChannelProxy. Change notifications flow back:
 * the real object raises ChannelsChanged, the marshaller re-raises it with carriers, and the proxy
 * re-raises it with plain values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.Channels;

namespace AppDomainExtension
{
  internal class ChannelsMarshaller : MarshallerBase<IChannels>, IChannelsRemoteable
  {
    /// <summary>
    /// Null means no remote subscriber, and the accessors use that to decide when to attach to or
    /// detach from the real object.
    /// </summary>
    private ChannelsChangedEventHandlerRemoteable _channelsChangedEventHandlerRemoteable;

    public event ChannelsChangedEventHandlerRemoteable ChannelsChanged
    {
      add
      {
        // Attaching only on the first handler keeps a single RaiseChannelsChanged subscription
        // however many handlers are added; after the last removal the marshaller detaches.
        if (_channelsChangedEventHandlerRemoteable == null)
        {
          RealObject.ChannelsChanged += RaiseChannelsChanged;
        }
        _channelsChangedEventHandlerRemoteable += value;
      }
      remove
      {
        _channelsChangedEventHandlerRemoteable -= value;
        if (_channelsChangedEventHandlerRemoteable == null)
        {
          RealObject.ChannelsChanged -= RaiseChannelsChanged;
        }
      }
    }

    internal ChannelsMarshaller(IChannels realObject): base(realObject)
    {
    }

    public ParameterCarrier<CommunicationChannelInfo> CommunicationChannelInfos => ParameterCarrierFactory.Create(RealObject.CommunicationChannelInfos);

    /// <summary>
    /// ToArray builds the wrappers at once, so each read gives a new array, e.g. two channels give
    /// two fresh CommunicationChannelMarshaller objects.
    /// </summary>
    public IEnumerable<KeyValuePair<string, ICommunicationChannelRemoteable>> CommunicationChannels => RealObject.CommunicationChannels.Select(pair => new KeyValuePair<string, ICommunicationChannelRemoteable>(pair.Key, new CommunicationChannelMarshaller(pair.Value))).ToArray();

    private void RaiseChannelsChanged(Guid dtmSystemTag, CommunicationChannelInfo communicationChannelInfo)
    {
      _channelsChangedEventHandlerRemoteable?.Invoke(ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(communicationChannelInfo));
    }
  }

  internal class ChannelsProxy : ProxyBase<IChannelsRemoteable>, IChannels
  {
    private ChannelsChangedEventHandler _channelsChangedEventHandler;

    public event ChannelsChangedEventHandler ChannelsChanged
    {
      add
      {
        if (_channelsChangedEventHandler == null)
        {
          Marshaller.ChannelsChanged += RaiseChannelsChanged;
        }
        _channelsChangedEventHandler += value;
      }
      remove
      {
        _channelsChangedEventHandler -= value;
        if (_channelsChangedEventHandler == null)
        {
          Marshaller.ChannelsChanged -= RaiseChannelsChanged;
        }
      }
    }


    internal ChannelsProxy(IChannelsRemoteable marshaller): base(marshaller)
    {
    }

    public CommunicationChannelInfo CommunicationChannelInfos => this.SafeGet(Marshaller.CommunicationChannelInfos);

    /// <summary>
    /// Without ToArray the Select is deferred, so each enumeration creates new
    /// CommunicationChannelProxy objects.
    /// </summary>
    public IEnumerable<KeyValuePair<string, ICommunicationChannel>> CommunicationChannels => Marshaller.CommunicationChannels.Select(pair => new KeyValuePair<string, ICommunicationChannel>(pair.Key, new CommunicationChannelProxy(pair.Value)));

    private void RaiseChannelsChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<CommunicationChannelInfo> communicationChannelInfo)
    {
      _channelsChangedEventHandler?.Invoke(this.SafeGet(dtmSystemTag), this.SafeGet(communicationChannelInfo));
    }
  }
}
