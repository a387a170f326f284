/*
 * Delegate signature for reporting across the domain the new set of standard action items, carried
 * as one list.
 */
using System;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal delegate void StandardActionItemSetChangedHandlerRemoteable(ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.Functions.StandardActionItem>> newActionItemSet);
}
