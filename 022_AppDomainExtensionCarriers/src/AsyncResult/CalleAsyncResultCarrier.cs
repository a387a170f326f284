/*
 * A by-reference object tagged with a Guid. Returning a null lifetime service keeps its remoting
 * lease from expiring, so it stays reachable until Disconnect is called.
 */
using System;
using System.Runtime.Remoting;

namespace AppDomainExtension.Carriers.AsyncResult
{
    internal class CalleAsyncResultCarrier: MarshalByRefObject
    {
        internal CalleAsyncResultCarrier(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; private set; }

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
