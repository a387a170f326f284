/*
 * Base for caller-side holders that are passed by reference. Their null lease keeps them alive
 * indefinitely, so Disconnect ends their remoting.
 */
using System;
using System.Runtime.Remoting;

namespace AppDomainExtension.Carriers
{
    /// <summary> A caller holder base. </summary>
    /// <seealso cref="T:System.MarshalByRefObject"/>
    internal class CallerHolderBase : MarshalByRefObject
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
