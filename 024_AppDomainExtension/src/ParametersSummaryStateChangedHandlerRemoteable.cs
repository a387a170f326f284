/*
 * Delegate signature for reporting across the domain a new parameters summary state, carried.
 */
using System;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal delegate void ParametersSummaryStateChangedHandlerRemoteable(ParameterCarrier<Cynorix.Dtm.Ui.ParametersSummaryState> newSummaryState);
}
