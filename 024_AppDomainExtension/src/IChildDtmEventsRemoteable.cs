/*
 * Describes notifications about a child, each identified by its system tag Guid. Most calls also
 * carry a protocol id, a list of IdReference entries naming the changed items, or both.
 * GeneralChildDataChanged passes only the tag. Every argument is wrapped in a ParameterCarrier.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Fdt;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;

namespace  AppDomainExtension
{
    internal interface IChildDtmEventsRemoteable 
    {
        /// <summary>
        /// Unlike the two protocol-scoped calls below it, this one carries no list of changed
        /// items, only the tag and the protocol id.
        /// </summary>
        void AddressInfoChanged(ParameterCarrier<Guid> childDtmSystemTag, ParameterCarrier<Guid> protocolId);
        void NetworkDataInfoChanged(ParameterCarrier<Guid> childDtmSystemTag, ParameterCarrier<Guid> protocolId, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedNetworkDataItems);
        void ProcessDataInfoChanged(ParameterCarrier<Guid> childDtmSystemTag, ParameterCarrier<Guid> protocolId, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedIOSignalInfos);
        void InstanceDataInfoChanged(ParameterCarrier<Guid> childDtmSystemTag, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedAccessbileData);
        void InstanceDataValueChanged(ParameterCarrier<Guid> childDtmSystemTag, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedAccessbileData);
        void DeviceDataInfoChanged(ParameterCarrier<Guid> childDtmSystemTag, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedAccessbileData);
        void GeneralChildDataChanged(ParameterCarrier<Guid> childDtmSystemTag);
    }

}
