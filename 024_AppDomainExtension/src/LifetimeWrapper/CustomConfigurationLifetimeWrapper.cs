/*
 * Implements ICustomConfiguration by forwarding the data-info query and parameter enabling to a
 * CustomConfigurationProxy as Begin/End pairs. The device and instance variants derive from this
 * class and reuse every member.
 */
using System;
using Fdt;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class CustomConfigurationLifetimeWrapper : LifetimeWrapperBase<CustomConfigurationProxy>, ICustomConfiguration
    {
        internal CustomConfigurationLifetimeWrapper(CustomConfigurationProxy proxy)
            : base(proxy)
        {
        }
        public IAsyncResult BeginGetAllDataInfo(AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginGetAllDataInfo(callback, asyncState);
        }
        public DataInfo EndGetAllDataInfo(IAsyncResult asyncResult)
        {
            return Proxy.EndGetAllDataInfo(asyncResult);
        }
        /// <summary>
        /// The list of item ids goes to the proxy unchecked, and no Cancel method is offered for
        /// this operation.
        /// </summary>
        public IAsyncResult BeginEnableParameters(FdtList<IdReference> accessibleDataItemIds, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginEnableParameters(accessibleDataItemIds, callback, asyncState);
        }
        public void EndEnableParameters(IAsyncResult asyncResult)
        {
            Proxy.EndEnableParameters(asyncResult);
        }
    }
}
