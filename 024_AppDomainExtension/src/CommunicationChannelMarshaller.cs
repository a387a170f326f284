/*
 * Exposes a communication channel's four sub-objects and its protocol list through a pair of
 * wrappers. CommunicationChannelMarshaller holds the real ICommunicationChannel as RealObject and
 * presents it as ICommunicationChannelRemoteable. It wraps each sub-object in its own marshaller
 * and the protocol list in a ParameterCarrier. CommunicationChannelProxy holds such a remoteable
 * as Marshaller and presents it again as ICommunicationChannel, wrapping each returned remoteable
 * in the matching proxy. A caller using the proxy therefore reaches each real sub-object through
 * two layers, a marshaller inside a proxy.
 */
namespace AppDomainExtension
{
    using AppDomainExtension.Carriers.Parameter;
    using AppDomainExtension.Carriers.AsyncResult;
    using Cynorix.Communication;
    using AppDomainExtension.Carriers.FdtProgress;
    using AppDomainExtension.Carriers.AbortCallback;
    using AppDomainExtension.Carriers.AsyncCallback;
    using Fdt;
    using Cynorix.Dtm;

    /// <summary>
    /// Every getter reads the real channel and returns a remoteable wrapper around the result, or
    /// null when the real property is null.
    /// </summary>
    internal class CommunicationChannelMarshaller : AppDomainExtension.Marshaller.MarshallerBase<Cynorix.Communication.ICommunicationChannel>, ICommunicationChannelRemoteable
    {
        internal CommunicationChannelMarshaller(Cynorix.Communication.ICommunicationChannel realObject)
            : base(realObject)
        {
        }

        #region ICommunicationChannelRemoteable Members

        public ICommunicationRemoteable Communication
        {
            get 
            {
                // The real property is read twice, once for the null check and once to wrap it. A
                // fresh CommunicationMarshaller is built on every access, so two reads never
                // return the same wrapper instance.
                if (RealObject.Communication != null)
                {
                    return new CommunicationMarshaller(RealObject.Communication);
                }
                return null;
            }
        }

        public ISubscriptionRemoteable Subscription
        {
            get 
            {
                if (RealObject.Subscription != null)
                {
                    return new SubscriptionMarshaller(RealObject.Subscription);
                }
                return null;
            }
        }

        public IScanningRemoteable Scanning
        {
            get 
            {
                if (RealObject.Scanning != null)
                {
                    return new ScanningMarshaller(RealObject.Scanning);
                }
                return null;
            }
        }

        public ISubTopologyRemoteable SubTopology
        {
            get 
            {
                if (RealObject.SubTopology != null)
                {
                    return new SubTopologyMarshaller(RealObject.SubTopology);
                }
                return null;
            }
        }

        public ParameterCarrier<FdtList<BusCategory>> SupportedProtocols
        {
            get 
            { 
                // The list is not wrapped in a marshaller but packed into a carrier by
                // ParameterCarrierFactory. The proxy's SupportedProtocols takes it out again with
                // SafeGet.
                return ParameterCarrierFactory.Create<FdtList<BusCategory>>(RealObject.SupportedProtocols);
            }
        }
        #endregion
    }

    /// <summary>
    /// Implements the ordinary ICommunicationChannel on top of the remoteable, mirroring the
    /// marshaller getter for getter.
    /// </summary>
    internal class CommunicationChannelProxy : AppDomainExtension.Proxy.ProxyBase<ICommunicationChannelRemoteable>, Cynorix.Communication.ICommunicationChannel
    {
        internal CommunicationChannelProxy(ICommunicationChannelRemoteable marshaller)
            : base(marshaller)
        {

        }

        #region ICommunicationChannel Members

        public Cynorix.Communication.ICommunication Communication
        {
            get
            {
                // The remoteable is fetched once into a local, so only one call reaches the
                // marshaller. A null result stays null rather than becoming a proxy around
                // nothing, and each access builds a new CommunicationProxy.
                ICommunicationRemoteable remoteableCommunication = Marshaller.Communication;
                if (remoteableCommunication != null)
                {
                    return new CommunicationProxy(remoteableCommunication);
                }
                return null;
            }
        }

        public Cynorix.Communication.ISubscription Subscription
        {
            get
            {
                ISubscriptionRemoteable remoteableSubscription = Marshaller.Subscription;
                if (remoteableSubscription != null)
                {
                    return new SubscriptionProxy(remoteableSubscription);
                }
                return null;
            }
        }

        public Cynorix.Communication.IScanning Scanning
        {
            get 
            {
                IScanningRemoteable remoteableScanning = Marshaller.Scanning;
                if (remoteableScanning != null)
                {
                    return new ScanningProxy(remoteableScanning);
                }
                return null;
            }
        }

        public Cynorix.Communication.ISubTopology SubTopology
        {
            get 
            {
                ISubTopologyRemoteable remoteableSubTopology = Marshaller.SubTopology;
                if (remoteableSubTopology != null)
                {
                    return new SubTopologyProxy(remoteableSubTopology);
                }
                return null;
            }
        }

        public FdtList<BusCategory> SupportedProtocols
        {
            get 
            {
                // SafeGet from ProxyBase turns the carrier produced by
                // ParameterCarrierFactory.Create back into the FdtList the interface returns.
                return base.SafeGet<FdtList<BusCategory>>(Marshaller.SupportedProtocols);
            }
        }
        #endregion
    }	
}
