/*
 * Exposes a FunctionProxy as an IFunction. It reads FunctionInfo from the proxy and relays the
 * proxy's FunctionsChanged event to local subscribers. A private Raise method is hooked to the
 * proxy only while at least one local handler is stored, so the proxy keeps one subscription
 * however many handlers are added.
 */
using System;
using Fdt;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class FunctionLifetimeWrapper : LifetimeWrapperBase<FunctionProxy>, Cynorix.Dtm.Functions.IFunction
    {
        private Cynorix.Dtm.Functions.FunctionsChangedEventHandler _functionsChangedEventHandler;

        //----------------------------------------------------------------------
        // Event: FunctionsChanged
        //----------------------------------------------------------------------
        public event Cynorix.Dtm.Functions.FunctionsChangedEventHandler FunctionsChanged
        {
            add
            {
                // The proxy subscription is made only on the first local handler. Later ones are
                // only combined into the field.
                if (_functionsChangedEventHandler == null)
                {
                    this.Proxy.FunctionsChanged += RaiseFunctionsChanged;
                }

                _functionsChangedEventHandler += value;
            }
            remove
            {
                _functionsChangedEventHandler -= value;
                // The proxy hook is dropped once removing leaves no handler.
                if (_functionsChangedEventHandler == null)
                {
                    this.Proxy.FunctionsChanged -= RaiseFunctionsChanged;
                }
            }
        }

        internal FunctionLifetimeWrapper(FunctionProxy proxy)
            : base(proxy)
        {
        }

        public Cynorix.Dtm.Functions.FunctionInfo FunctionInfo
        {
            get { return this.Proxy.FunctionInfo; }
        }

        /// <summary>
        /// Passes the proxy's tag and the new function info to the local handlers.
        /// </summary>
        private void RaiseFunctionsChanged(Guid dtmSystemTag, Cynorix.Dtm.Functions.FunctionInfo functions)
        {
            if (_functionsChangedEventHandler != null)
            {
                _functionsChangedEventHandler(dtmSystemTag, functions);
            }
        }
    }
}
