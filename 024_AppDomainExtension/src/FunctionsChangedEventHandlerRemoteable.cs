/*
 * Defines a handler signature taking a system tag and a FunctionInfo, each wrapped in a
 * ParameterCarrier.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;

namespace  AppDomainExtension
{
    internal delegate void FunctionsChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Cynorix.Dtm.Functions.FunctionInfo> functions);
}
