/*
 * Exposes a real communication channel proxy through remoteable members. Each sub-interface getter
 * wraps the real object's value in a new marshaller on every read and passes null through as null.
 * The protocol list goes out in a parameter carrier.
 */
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class CommunicationChannelProxyMarshaller
    {
        internal CommunicationChannelProxyMarshaller(ICommunicationChannelProxy realObject)
            : base(realObject)
        {
        }

        public ICommunicationRemoteable Communication
        {
            get
            {
                // The real property is read twice, once for the null test and once for the
                // wrapper, and each call builds a fresh marshaller, so two reads never return the
                // same instance.
                return this.RealObject.Communication == null ? null : new CommunicationMarshaller(this.RealObject.Communication);
            }
        }

        public ISubscriptionRemoteable Subscription
        {
            get
            {
                return this.RealObject.Subscription == null ? null : new SubscriptionMarshaller(this.RealObject.Subscription);
            }
        }

        public IScanningRemoteable Scanning
        {
            get
            {
                return this.RealObject.Scanning == null ? null : new ScanningMarshaller(this.RealObject.Scanning);
            }
        }

        public ParameterCarrier<FdtList<BusCategory>> SupportedProtocols
        {
            get { 
                return ParameterCarrierFactory.Create<FdtList<BusCategory>>(this.RealObject.SupportedProtocols); 
            }
        }
    }
}
