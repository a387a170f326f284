using System;
using Cynorix.Dtm.Network;
using AppDomainExtension.Proxy;


namespace AppDomainExtension
{
    /// <summary>
    /// Caller-side IPorts: the host sees plain IAsyncResult and PortInfo values.
    /// </summary>
    internal class PortsProxy : ProxyBase<IPortsRemoteable>, IPorts
    {
        internal PortsProxy(IPortsRemoteable marshaller)
            : base(marshaller)
        {
        }

        /// <summary>
        /// Begins the asynchronous get current port info.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">asyncState</param>
        /// <returns>AsyncResult</returns>
        public IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(Marshaller.BeginGetPortInfo, callback, asyncState);
        }

        /// <summary>
        /// Ends the asynchronous get port info.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns>current port info of the device</returns>
        public PortInfo EndGetPortInfo(IAsyncResult asyncResult)
        {
            // The asyncResult should be the one returned by BeginGetPortInfo on this proxy, so its
            // carrier can be mapped back.
            return InvokeEnd(Marshaller.EndGetPortInfo, asyncResult);
        }
    }
}
