/*
 * Exposes a command-function proxy through the ICommandFunction interface. It hands each Begin,
 * Cancel and End call straight to the proxy, which is read from the base class as Proxy. The
 * IAsyncResult from BeginExecute passes through unchanged, so the caller gives the proxy's own
 * object back to CancelExecute or EndExecute.
 */
using Fdt;
using Frame = Fdt.Frame;
using System;
using Cynorix.Dtm.Functions;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class CommandFunctionLifetimeWrapper : LifetimeWrapperBase<CommandFunctionProxy>, Cynorix.Dtm.Functions.ICommandFunction
    {
        internal CommandFunctionLifetimeWrapper(CommandFunctionProxy proxy)
            : base(proxy)
        {
        }

        public IAsyncResult BeginExecute(int functionId, Fdt.FdtList<FunctionArgument> parameters, Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return this.Proxy.BeginExecute(functionId, parameters, progress, callback, asyncState);
        }

        public void CancelExecute(IAsyncResult asyncResult)
        {
            this.Proxy.CancelExecute(asyncResult);
        }

        public FunctionResult EndExecute(IAsyncResult asyncResult)
        {
            return this.Proxy.EndExecute(asyncResult);
        }
    }
}
