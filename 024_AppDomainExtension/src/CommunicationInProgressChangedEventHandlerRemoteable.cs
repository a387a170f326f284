/*
 * Defines a handler signature taking a system tag and a communicating flag, both wrapped in
 * ParameterCarrier.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;

namespace  AppDomainExtension
{
    internal delegate void CommunicationInProgressChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<bool> isCommunicating);
}
