/*
 * Extends DtmInformationLifetimeWrapper with the IDtmInfoBuilder members. Every call casts the
 * base Proxy to IDtmInfoBuilder and forwards to it. Static function information is returned inside
 * a new StaticFunctionInformationLifetimeWrapper.
 */
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Fdt.Frame;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DtmInfoBuilderLifetimeWrapper : DtmInformationLifetimeWrapper, IDtmInfoBuilder
    {
        internal DtmInfoBuilderLifetimeWrapper(DtmInfoBuilderProxy proxy)
            : base(proxy)
        {
        }
        public void Init(string dtmRootPath, string dtmInitData, ITrace trace)
        {
            ((IDtmInfoBuilder)Proxy).Init(dtmRootPath, dtmInitData, trace);
        }

        /// <summary>
        /// Each read builds a new wrapper around the proxy's result and returns null when the proxy
        /// has none. The cast throws InvalidCastException for any other type.
        /// </summary>
        public new IStaticFunctionInformation StaticFunctions
        {
            get
            {
                var staticFunctionInformationProxy = ((IDtmInfoBuilder)Proxy).StaticFunctions;
                if (staticFunctionInformationProxy != null)
                {
                    return new StaticFunctionInformationLifetimeWrapper((StaticFunctionInformationProxy)staticFunctionInformationProxy);
                }
                return null;
            }
        }

        /// <summary>
        /// Disposes the proxy through IDisposable; the cast throws InvalidCastException if the
        /// proxy does not implement it.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)(IDtmInfoBuilder)Proxy).Dispose();
        }
    }
}
