/*
 * Implements IChildDtmEvents by handing every child notification, with its arguments unchanged, to
 * the ChildDtmEventsProxy kept by the base class. No call is filtered, queued or translated. Call
 * order and any exceptions are therefore whatever the proxy produces, and the wrapper keeps no
 * state of its own.
 */
using System;
using Cynorix.Dtm;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class ChildDtmEventsLifetimeWrapper : LifetimeWrapperBase<ChildDtmEventsProxy>, IChildDtmEvents
    {
        internal ChildDtmEventsLifetimeWrapper(ChildDtmEventsProxy proxy)
            : base(proxy)
        {
        }
        public void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
        {
            Proxy.AddressInfoChanged(childDtmSystemTag, protocolId);
        }
        /// <summary>
        /// The list of changed items is passed on as received and is not checked here, so a null or
        /// empty list reaches the proxy as it is.
        /// </summary>
        public void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, Fdt.FdtList<Fdt.IdReference> changedNetworkDataItems)
        {
            Proxy.NetworkDataInfoChanged(childDtmSystemTag, protocolId, changedNetworkDataItems);
        }
        public void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, Fdt.FdtList<Fdt.IdReference> changedIOSignalInfos)
        {
            Proxy.ProcessDataInfoChanged(childDtmSystemTag, protocolId, changedIOSignalInfos);
        }
        /// <summary>
        /// The instance, device and general notifications below carry no protocol id, unlike the
        /// address, network and process data calls above.
        /// </summary>
        public void InstanceDataInfoChanged(Guid childDtmSystemTag, Fdt.FdtList<Fdt.IdReference> changedAccessbileData)
        {
            Proxy.InstanceDataInfoChanged(childDtmSystemTag, changedAccessbileData);
        }
        public void InstanceDataValueChanged(Guid childDtmSystemTag, Fdt.FdtList<Fdt.IdReference> changedAccessbileData)
        {
            Proxy.InstanceDataValueChanged(childDtmSystemTag, changedAccessbileData);
        }
        public void DeviceDataInfoChanged(Guid childDtmSystemTag, Fdt.FdtList<Fdt.IdReference> changedAccessbileData)
        {
            Proxy.DeviceDataInfoChanged(childDtmSystemTag, changedAccessbileData);
        }
        public void GeneralChildDataChanged(Guid childDtmSystemTag)
        {
            Proxy.GeneralChildDataChanged(childDtmSystemTag);
        }
    }
}
