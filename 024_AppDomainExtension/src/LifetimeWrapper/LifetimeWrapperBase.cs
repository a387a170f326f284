/*
 * Holds the proxy that a derived wrapper forwards to; its finalizer calls Disconnect on that proxy
 * once the wrapper is collected.
 */
using AppDomainExtension.Proxy;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class LifetimeWrapperBase<TProxy> where TProxy : ProxyBase
    {
        internal TProxy Proxy { get; private set; }

        protected LifetimeWrapperBase(TProxy proxy)
        {
            Proxy = proxy;
        }
        ~LifetimeWrapperBase()
        {
            Proxy.Disconnect();
        }
    }
}
