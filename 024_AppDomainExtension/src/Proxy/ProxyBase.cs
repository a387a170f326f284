/*
 * Root for proxies. Each instance gets a fresh Guid as its Id, and the null lease stops the
 * remoting object from expiring.
 */
using System;


namespace AppDomainExtension.Proxy
{
  internal abstract class ProxyBase: MarshalByRefObject  {

    protected ProxyBase() {
      this.Id = Guid.NewGuid();
    }

    public Guid Id { get; private set; }

    public override object InitializeLifetimeService() {
      return null;
    }

    public abstract void Disconnect();

  }
}
