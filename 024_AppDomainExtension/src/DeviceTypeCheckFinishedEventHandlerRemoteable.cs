/*
 * Defines a handler signature taking a system tag and a DeviceTypeCheckResult, each wrapped in a
 * ParameterCarrier.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Dtm;

namespace  AppDomainExtension
{
    internal delegate void DeviceTypeCheckFinishedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Cynorix.Dtm.DeviceTypeCheckResult> checkResult);
}
