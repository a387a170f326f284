/*
 * Delegate signature for reporting across the domain a DTM's new online state, together with the
 * communication error, each inside a carrier.
 */
using System;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal delegate void OnlineStateChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Cynorix.Dtm.OnlineState> onlineState, ParameterCarrier<Cynorix.Communication.CommunicationError> error);
}
