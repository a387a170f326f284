/*
 * Stands in for an IChildDtmEvents object on the caller side, so code raising child DTM
 * notifications can pass plain Guid and FdtList values. Each method passes its arguments to the
 * base class's InvokeSynchronousVoid with the matching method of the IChildDtmEventsRemoteable
 * marshaller. Because the marshaller declares ParameterCarrier parameters, that helper has to
 * bridge the plain values to carriers. A call travels from this proxy to a marshaller such as
 * ChildDtmEventsMarshaller, which invokes the real object.
 */
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Dtm;

namespace AppDomainExtension
{
    internal class ChildDtmEventsProxy : ProxyBase<IChildDtmEventsRemoteable>, IChildDtmEvents
    {
        /// <summary>
        /// The marshaller given here is exposed by the base class as Marshaller and receives every
        /// call; the proxy keeps no state of its own.
        /// </summary>
        internal ChildDtmEventsProxy(IChildDtmEventsRemoteable marshaller)
            : base(marshaller)
        {
        }
        public void AddressInfoChanged(System.Guid childDtmSystemTag, System.Guid protocolId)
        {
            InvokeSynchronousVoid(Marshaller.AddressInfoChanged, childDtmSystemTag, protocolId);
        }
        public void NetworkDataInfoChanged(System.Guid childDtmSystemTag, System.Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            // The arguments keep the marshaller method's order: system tag, protocol id, then the
            // changed network data items.
            InvokeSynchronousVoid(Marshaller.NetworkDataInfoChanged, childDtmSystemTag, protocolId, changedNetworkDataItems);
        }
        public void ProcessDataInfoChanged(System.Guid childDtmSystemTag, System.Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
        {
            InvokeSynchronousVoid(Marshaller.ProcessDataInfoChanged, childDtmSystemTag, protocolId, changedIOSignalInfos);
        }
        public void InstanceDataInfoChanged(System.Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            InvokeSynchronousVoid(Marshaller.InstanceDataInfoChanged, childDtmSystemTag, changedAccessbileData);
        }
        public void InstanceDataValueChanged(System.Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            InvokeSynchronousVoid(Marshaller.InstanceDataValueChanged, childDtmSystemTag, changedAccessbileData);
        }
        public void DeviceDataInfoChanged(System.Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            InvokeSynchronousVoid(Marshaller.DeviceDataInfoChanged, childDtmSystemTag, changedAccessbileData);
        }
        public void GeneralChildDataChanged(System.Guid childDtmSystemTag)
        {
            // This is the only notification here that carries just the system tag, with no
            // protocol id or list.
            InvokeSynchronousVoid(Marshaller.GeneralChildDataChanged, childDtmSystemTag);
        }
    }
}
