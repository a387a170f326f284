/*
 * Defines a handler signature taking a system tag and a new type, each wrapped in a
 * ParameterCarrier.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;

namespace  AppDomainExtension
{
    internal delegate void ActiveTypeChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Cynorix.Dtm.TypeInfo> newType);
}
