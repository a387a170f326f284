/*
 * Delegate signature for reporting across the domain changed process image items of a master for a
 * DTM, each argument carried.
 */
using System;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal delegate void ProcessImageChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<string> masterId, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedProcessImageItems);
}
