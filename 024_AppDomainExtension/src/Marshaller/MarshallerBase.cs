/*
 * Base for by-reference remoting wrappers; returning null from InitializeLifetimeService means
 * they get no expiring lease and stay published until Disconnect is called.
 */
using System;
using System.Runtime.Remoting;

namespace AppDomainExtension.Marshaller
{
    internal abstract class MarshallerBase : MarshalByRefObject
    {
        public void Disconnect()
        {
            RemotingServices.Disconnect(this);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
