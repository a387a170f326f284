/*
 * Exposes a StaticFunctionInformationProxy as an IStaticFunctionInformation. It forwards
 * GetStaticFunctions to the proxy and returns its result unchanged.
 */
using Fdt;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class StaticFunctionInformationLifetimeWrapper : LifetimeWrapperBase<StaticFunctionInformationProxy>, Cynorix.Dtm.Functions.IStaticFunctionInformation
    {
        internal StaticFunctionInformationLifetimeWrapper(StaticFunctionInformationProxy proxy)
            : base(proxy)
        {
        }

        public Cynorix.Dtm.Functions.StaticFunctionInfo GetStaticFunctions(Cynorix.Dtm.TypeInfo type)
        {
            return this.Proxy.GetStaticFunctions(type);
        }
    }
}
