using System;
using Cynorix.Dtm.Network;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;


namespace AppDomainExtension
{
    /// <summary>
    /// The Infrastructure LinkDemand restricts which callers may link to this type.
    /// </summary>
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
    internal class PortsMarshaller : MarshallerBase<IPorts>, IPortsRemoteable
    {
        /// <summary>
        /// Initializes a PortsMarshaller object.
        /// </summary>
        /// <param name="realObject">The real object.</param>
        internal PortsMarshaller(IPorts realObject)
            : base(realObject)
        {
        }

        /// <summary>
        /// Begins the asynchronous get current port info.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">asyncState</param>
        /// <returns>AsyncResult</returns>
        public CalleAsyncResultCarrier BeginGetPortInfo(CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // Only the callback holder and the state are passed; the returned carrier must be
            // passed back to EndGetPortInfo.
            return InvokeBegin(RealObject.BeginGetPortInfo, callback, asyncState);
        }

        /// <summary>
        /// Ends the asynchronous get port info.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <returns>current port info of the device</returns>
        public ParameterCarrier<PortInfo> EndGetPortInfo(CalleAsyncResultCarrier asyncResult)
        {
            // The PortInfo result is wrapped in a carrier so it can be returned across the
            // boundary.
            return InvokeEnd(RealObject.EndGetPortInfo, asyncResult);
        }
    }
}
