/*
 * Delegate signature for reporting across the domain whether service mode is active, along with
 * its descriptor text.
 */
using System;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal delegate void ServiceModeActiveChangedHandlerRemoteable(ParameterCarrier<bool> serviceModeIsActive, ParameterCarrier<string> descriptor);
}
