/*
 * Delegate signature for reporting across the domain changed network data items of one protocol
 * for a DTM, each argument carried.
 */
using System;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal delegate void NetworkDataInfoChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> protocolId, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedNetworkDataItems);
}
