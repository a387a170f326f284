/*
 * Defines a handler signature taking a system tag, a protocol id and a list of changed IdReference
 * entries, each wrapped in a ParameterCarrier.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;
using Fdt;

namespace  AppDomainExtension
{
    internal delegate void AddressInfoChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> protocolId, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedDeviceAddresses);
}
