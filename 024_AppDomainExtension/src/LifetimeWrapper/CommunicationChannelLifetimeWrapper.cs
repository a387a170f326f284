/*
 * Implements ICommunicationChannel over a CommunicationChannelProxy. Each service the channel
 * offers (communication, subscription, scanning, sub-topology) is fetched from the proxy and
 * wrapped in its matching lifetime wrapper, and a null service is passed through as null.
 * Protocols are read straight from the proxy.
 */
using Fdt;
using Cynorix.Communication;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class CommunicationChannelLifetimeWrapper : LifetimeWrapperBase<CommunicationChannelProxy>, ICommunicationChannel
    {
        internal CommunicationChannelLifetimeWrapper(CommunicationChannelProxy proxy)
            : base(proxy)
        {
        }
        /// <summary>
        /// Every read builds a new wrapper, so two reads return different objects even when the
        /// proxy returns the same one.
        /// </summary>
        public ICommunication Communication
        {
            get
            {
                var communicationProxy = Proxy.Communication;
                if (communicationProxy != null)
                {
                    // The cast throws InvalidCastException if the proxy hands back any type other
                    // than CommunicationProxy, and the same holds for the other service
                    // properties.
                    return new CommunicationLifetimeWrapper((CommunicationProxy)communicationProxy);
                }
                return null;
            }
        }
        public ISubscription Subscription
        {
            get
            {
                var subscriptionProxy = Proxy.Subscription;
                if (subscriptionProxy != null)
                {
                    return new SubscriptionLifetimeWrapper((SubscriptionProxy)subscriptionProxy);
                }
                return null;
            }
        }
        public IScanning Scanning
        {
            get
            {
                var scanningProxy = Proxy.Scanning;
                if (scanningProxy != null)
                {
                    return new ScanningLifetimeWrapper((ScanningProxy)scanningProxy);
                }
                return null;
            }
        }
        public ISubTopology SubTopology
        {
            get
            {
                var subTopologyProxy = Proxy.SubTopology;
                if (subTopologyProxy != null)
                {
                    return new SubTopologyLifetimeWrapper((SubTopologyProxy)subTopologyProxy);
                }
                return null;
            }
        }
        /// <summary>
        /// Returned directly without wrapping, unlike the service properties above.
        /// </summary>
        public FdtList<BusCategory> SupportedProtocols
        {
            get { return Proxy.SupportedProtocols; }
        }
    }
}
