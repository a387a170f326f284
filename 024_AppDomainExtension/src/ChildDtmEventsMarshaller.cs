/*
 * Receives change notifications about child DTMs on the side that owns the real IChildDtmEvents
 * object, and replays them on that object. Each method takes its arguments wrapped in
 * ParameterCarrier values. It hands them to the base class's InvokeSynchronousVoid together with
 * the real object's method of the same name. Callers such as ChildDtmEventsProxy reach these
 * methods through IChildDtmEventsRemoteable.
 */
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using Fdt;
using Cynorix.Dtm;

namespace AppDomainExtension
{
    /// <summary>
    /// RealObject comes in through the base constructor and is the target of every forwarded call;
    /// none of the methods return a value.
    /// </summary>
    internal class ChildDtmEventsMarshaller : MarshallerBase<IChildDtmEvents>, IChildDtmEventsRemoteable
    {
        /// <summary>
        /// The real object is handed to the base class, which exposes it as RealObject for all the
        /// forwarding methods below.
        /// </summary>
        internal ChildDtmEventsMarshaller(IChildDtmEvents realObject)
            : base(realObject)
        {
        }
        public void AddressInfoChanged(ParameterCarrier<System.Guid> childDtmSystemTag, ParameterCarrier<System.Guid> protocolId)
        {
            // The explicit type arguments are the unwrapped parameter types of the real method,
            // Guid and Guid here. The carriers are passed in the same order as that method's
            // parameters.
            InvokeSynchronousVoid<System.Guid, System.Guid>(RealObject.AddressInfoChanged, childDtmSystemTag, protocolId);
        }
        public void NetworkDataInfoChanged(ParameterCarrier<System.Guid> childDtmSystemTag, ParameterCarrier<System.Guid> protocolId, ParameterCarrier<FdtList<IdReference>> changedNetworkDataItems)
        {
            // The order is system tag, protocol id, then the list of changed items, matching the
            // real NetworkDataInfoChanged.
            InvokeSynchronousVoid<System.Guid, System.Guid, FdtList<IdReference>>(RealObject.NetworkDataInfoChanged, childDtmSystemTag, protocolId, changedNetworkDataItems);
        }
        public void ProcessDataInfoChanged(ParameterCarrier<System.Guid> childDtmSystemTag, ParameterCarrier<System.Guid> protocolId, ParameterCarrier<FdtList<IdReference>> changedIOSignalInfos)
        {
            InvokeSynchronousVoid<System.Guid, System.Guid, FdtList<IdReference>>(RealObject.ProcessDataInfoChanged, childDtmSystemTag, protocolId, changedIOSignalInfos);
        }
        public void InstanceDataInfoChanged(ParameterCarrier<System.Guid> childDtmSystemTag, ParameterCarrier<FdtList<IdReference>> changedAccessbileData)
        {
            InvokeSynchronousVoid<System.Guid, FdtList<IdReference>>(RealObject.InstanceDataInfoChanged, childDtmSystemTag, changedAccessbileData);
        }
        public void InstanceDataValueChanged(ParameterCarrier<System.Guid> childDtmSystemTag, ParameterCarrier<FdtList<IdReference>> changedAccessbileData)
        {
            InvokeSynchronousVoid<System.Guid, FdtList<IdReference>>(RealObject.InstanceDataValueChanged, childDtmSystemTag, changedAccessbileData);
        }
        public void DeviceDataInfoChanged(ParameterCarrier<System.Guid> childDtmSystemTag, ParameterCarrier<FdtList<IdReference>> changedAccessbileData)
        {
            InvokeSynchronousVoid<System.Guid, FdtList<IdReference>>(RealObject.DeviceDataInfoChanged, childDtmSystemTag, changedAccessbileData);
        }
        public void GeneralChildDataChanged(ParameterCarrier<System.Guid> childDtmSystemTag)
        {
            // With a single carrier argument, the type argument is left to inference.
            InvokeSynchronousVoid(RealObject.GeneralChildDataChanged, childDtmSystemTag);
        }
    }
}
