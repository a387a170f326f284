/*
 * Exposes a StaticFunctionProxy as an IStaticFunction by forwarding initialization, function
 * execution, release and disposal to the proxy. Execution and release follow the Begin/End
 * pattern, and each IAsyncResult from a Begin call goes back unchanged into the matching Cancel or
 * End call. Dispose disposes the proxy and then raises Disposed with this wrapper as the sender.
 */
using System;
using Fdt;
using Frame = Fdt.Frame;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class StaticFunctionLifetimeWrapper : LifetimeWrapperBase<StaticFunctionProxy>, Cynorix.Dtm.Functions.IStaticFunction
    {
        internal StaticFunctionLifetimeWrapper(StaticFunctionProxy proxy)
            : base(proxy)
        {
        }

        public event EventHandler Disposed;

        /// <summary>
        /// The proxy is disposed first, so Disposed listeners see a disposed proxy. If the proxy's
        /// Dispose throws, the event is not raised. Each call disposes and raises again.
        /// </summary>
        public void Dispose()
        {
            this.Proxy.Dispose();
            if (Disposed != null)
            {
                Disposed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The tag, root path, trace sink and trace level all go to the proxy unchanged.
        /// </summary>
        public void Init(Guid staticFunctionTag, string dtmRootPath, Frame.ITrace trace, Frame.TraceEventType traceLevel)
        {
            this.Proxy.Init(staticFunctionTag, dtmRootPath, trace, traceLevel);
        }

        public IAsyncResult BeginExecute(int functionId, Fdt.FdtList<Cynorix.Dtm.Functions.FunctionArgument> parameters, Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return this.Proxy.BeginExecute(functionId, parameters, progress, callback, asyncState);
        }

        public void CancelExecute(IAsyncResult asyncResult)
        {
            this.Proxy.CancelExecute(asyncResult);
        }

        public Cynorix.Dtm.Functions.FunctionResult EndExecute(IAsyncResult asyncResult)
        {
            return this.Proxy.EndExecute(asyncResult);
        }

        /// <summary>
        /// The IAsyncResult from this call is the one EndRelease expects back.
        /// </summary>
        public IAsyncResult BeginRelease(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return this.Proxy.BeginRelease(progress, callback, asyncState);
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            this.Proxy.EndRelease(asyncResult);
        }
    }
}
