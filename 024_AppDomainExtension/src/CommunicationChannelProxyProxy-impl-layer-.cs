/*
 * Mirror of the channel marshaller on the proxy side. Each sub-interface getter reads the
 * remoteable once into a local and wraps it in a new proxy, so null stays null. SupportedProtocols
 * unwraps the marshaller's carrier with SafeGet.
 */
using Fdt;
using Fdt.Frame;
using Cynorix.Communication;

namespace AppDomainExtension
{
    internal partial class CommunicationChannelProxyProxy
    {
        internal CommunicationChannelProxyProxy(ICommunicationChannelProxyRemoteable marshaller) : base(marshaller)
        {
        }

        public ICommunication Communication
        {
            get
            {
                var communicationRemoteable = this.Marshaller.Communication;
                // The local means the marshaller is queried once per get, and the null test and
                // the new proxy see the same remoteable.
                return communicationRemoteable == null ? null : new CommunicationProxy(communicationRemoteable);
            }
        }

        public ISubscription Subscription
        {
            get
            {
                var subscriptionRemoteable = this.Marshaller.Subscription;
                return subscriptionRemoteable == null ? null : new SubscriptionProxy(subscriptionRemoteable);
            }
        }

        public IScanning Scanning
        {
            get
            {
                var scanningRemoteable = this.Marshaller.Scanning;
                return scanningRemoteable == null ? null : new ScanningProxy(scanningRemoteable);
            }
        }

        public FdtList<BusCategory> SupportedProtocols
        {
            get
            {
                return this.SafeGet<FdtList<BusCategory>>(this.Marshaller.SupportedProtocols);
            }
        }
    }
}
