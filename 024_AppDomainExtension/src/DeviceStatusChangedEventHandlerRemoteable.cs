/*
 * Defines a handler signature taking a system tag and the new DeviceStatus, each wrapped in a
 * ParameterCarrier.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Cynorix.Dtm;

namespace  AppDomainExtension
{
    internal delegate void DeviceStatusChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Cynorix.Dtm.DeviceStatus> newDeviceStatus);
}
